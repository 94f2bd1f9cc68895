/*
 * Fish that, on its first non-fatal hit, switches for good to fast movement with an 11x speed
 * multiplier and the FastMove animation; later hits change nothing.
 */
using UnityEngine;

public class EnemyFastFish : Enemy
{
    public enum EActState
    {
        Move        = 0,        
        FastMove 	= 1,     
    }     
    
    public EActState ActState;

    protected override void OnHitNotDieDo (Bullet bullet)
    {
        if (ActState != EActState.FastMove)
        {
            ActState = EActState.FastMove;
            BodyMovement.SetMoveSpeedMulti(11);
            SAnimator.PlayAnimByName("FastMove");
        }   
    }
}
