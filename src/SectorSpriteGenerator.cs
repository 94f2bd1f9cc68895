using UnityEngine;

/// <summary>
/// Builds a sprite in code for a sector fan whose tip is at the bottom middle.
/// </summary>
public class SectorSpriteGenerator
{
    /// <summary>
    /// 使用给定扇形半径，夹角及颜色，生成扇形图
    /// </summary>
    /// <param name="size">扇形半径</param>
    /// <param name="range">扇形夹角</param>
    /// <param name="sectorColor">扇形颜色</param>
    /// <returns></returns>
    public static Sprite Generate(float size, float range, Color sectorColor)
    {
        // The size is cut down to an integer width and height, for example 100.7 becomes 100, so
        // the texture, its pixels and the sprite rect all use the same size.
        size = (int)size;
        float half = size / 2f;
        Texture2D texture = new Texture2D((int)size, (int)size);
        // The origin is at the bottom middle of the texture, so the fan opens upward.
        Vector2 center = new Vector2(half, 0);
        for (var i = 0; i < size; i++)
        {
            for (var j = 0; j < size; j++)
            {
                Color color;
                var pos = new Vector2(i, j) - center;

                float aplphaScale = 0;
                // The pixel's angle from the right, 90 straight up, 0 to 180 above the tip.
                float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
                float dis = Vector2.Distance(pos, Vector2.zero);
                // Pixels within 20 of the origin stay clear, leaving a gap at the tip.
                if (angle > 90 - range / 2 && angle < 90 + range / 2 && dis > 20)
                {
                    var d = dis / size;
                    // Alpha fades with the cube of distance; at half radius it is 0.8 - 0.125 =
                    // 0.675.
                    aplphaScale = Mathf.Min(0.8f - d * d * d, 1);

                    // 边界加深处理
                    if (Mathf.Abs(angle - (90 - range / 2)) < 1 || Mathf.Abs(angle - (90 + range / 2)) < 1)
                    {
                        // Edges within 1 degree of either side are darkened for an outline.
                        aplphaScale += 0.5f;
                    }
                    
                    // 将颜色应用到贴图
                    color = sectorColor * aplphaScale * 0.8f;
                }
                else
                {   
                    // 透明色
                    color = new Color(0, 0, 0, 0);
                }
                
                // 将 Color 应用到贴图中的每一个像素
                texture.SetPixel(i, j, color);
            }
        }
        
        texture.Apply();
        // The pivot lies below the sprite, so the sprite is offset upward from its position.
        return Sprite.Create(texture, new Rect(0f, 0f, size, size), new Vector2(.5f, -.2f));
    }
}
