/*
 * Enemy that keeps speeding up: each OtherInUpdate call adds SpeedMultiDelta to its movement speed
 * multiplier while it is below MaxSpeedMulti.
 */
using UnityEngine;

public class EnemyPumpkin : Enemy
{
    public float MaxSpeedMulti = 5;//最大速度

    public float SpeedMultiDelta = 0.02f;//速度增长量

    protected override void OtherInUpdate()
    {
        if (BodyMovement.GetMoveSpeedMulti()<MaxSpeedMulti)
        {
            BodyMovement.SetMoveSpeedMulti(BodyMovement.GetMoveSpeedMulti() + SpeedMultiDelta);
        }
    }
}
