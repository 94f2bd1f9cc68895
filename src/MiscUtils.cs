using UnityEngine;

/// <summary>
/// Small static helpers with no state.
/// </summary>
public class MiscUtils
{
    public MiscUtils() {
 
    }
    
    /// <param name="x">怪物（PosX - 子弹PosX）</param>
    /// <param name="y">怪物（PosY - 子弹PosY）</param>
    /// <returns>角度值</returns>
    public static float FindDegree(float x, float y)
    {
        // The arguments are given as x, y rather than y, x, so 0 degrees points along +Y and the
        // angle grows toward +X.
        return (float)(Mathf.Atan2(x, y) / System.Math.PI * 180d);
    }
}
