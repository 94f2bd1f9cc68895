/*
 * Enemy that shrinks and speeds up as it takes damage, moving its scale from the start size toward
 * FinalSize according to HP lost.
 */
using UnityEngine;

public class EnemySizeChangerEX : Enemy
{
    public float FinalSize = 0.3f;//最终大小

    public float ToFinalHPLosePercent = 0.7f;//掉多少血变到最小

    protected float _startSize = 1;//初始大小

    protected override void Start()
    {
        base.Start();
        _startSize = transform.localScale.x;
    }

    protected override void OnHitNotDieDo(Bullet bullet)
    {
        var hpLose = HPMax - _hpCurrent;
        var losePercentage = ((float)hpLose) / HPMax;
        var finalSizePer = losePercentage / ToFinalHPLosePercent;
        if (finalSizePer > 1)
        {
            finalSizePer = 1;
        }
        // Every surviving hit applies at least a tenth of the shrink.
        if(finalSizePer<0.1f)
        {
            finalSizePer = 0.1f;
        }
        var newSize = _startSize - (_startSize - FinalSize) * finalSizePer;
        transform.localScale = new Vector3(newSize, newSize, 1);

        // The multiplier is (1 − size) × 12. With start 1 and FinalSize 0.3, a first small hit
        // gives size 0.93 and multiplier 0.84, and full shrink gives 8.4.
        BodyMovement.SetMoveSpeedMulti((1 - newSize) * 12);
    }
}
