/*
 * Enemy that grows as it takes damage, scaling linearly from its starting size toward FinalSize in
 * proportion to HP lost.
 */
using UnityEngine;

public class EnemySizeChanger : Enemy
{
    public float FinalSize = 1;//最终大小

    public float ToFinalHPLosePercent = 0.7f;//掉多少血变成最大


    protected float _startSize = 0.3f;//初始大小


    protected override void Start()
    {
        base.Start();
        // Replaces the 0.3 default with the object's actual x scale.
        _startSize = transform.localScale.x;
    }

    protected override void OnHitNotDieDo(Bullet bullet)
    {
        var hpLose = HPMax - _hpCurrent;
        var losePercentage = ((float)hpLose) / HPMax;
        // Example: HPMax 10 with 3.5 lost gives 0.35 / 0.7 = 0.5, halfway to FinalSize; from 70%
        // lost on, the size stays at FinalSize.
        var finalSizePer = losePercentage / ToFinalHPLosePercent;
        if (finalSizePer > 1)
        {
            finalSizePer = 1;
        }
        var newSize = _startSize + (FinalSize - _startSize) * finalSizePer;
        transform.localScale = new Vector3(newSize, newSize, 1);
    }
}
