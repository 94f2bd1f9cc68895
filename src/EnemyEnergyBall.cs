/*
 * Energy ball that fades both sprites in over 1.5 s, forbids the player's skill while it is alive,
 * and speeds up its movement each frame up to MaxVelocity; on death it stops the sub animation and
 * has the player check whether the skill ban can be lifted.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyEnergyBall : Enemy 
{
    public Movement  OrgMovement;
    public SpriteRenderer   SubSR;
    public Simple2DAnimator SubS2A;
    
    public float MaxVelocity        = 0.6f;
    public float DeltaVelocity      = 0.005f;

    protected override void  Start()
    {
        base.Start();
        SR.color = new UnityEngine.Color(1, 1, 1, 0);
        SR.DOFade(1, 1.5f);
        
        SubSR.color = new UnityEngine.Color(1, 1, 1, 0);
        SubSR.DOFade(1, 1.5f);           
        
        MonoSingleton<GamePlayCtrl>.Instance.Player.StartSkillForbidden();
    }


    public override void OnDead (Bullet bullet)
    {
        base.OnDead(bullet);
        
        SubS2A.StopAnim();
        MonoSingleton<GamePlayCtrl>.Instance.Player.CheckAndCancelSkillForbidden();
    }
    
    
    protected override void OtherInUpdate ()
    {
        // A per-frame ramp: starting from 0 at 0.005 per frame, it reaches 0.6 after 120 frames;
        // the clamp keeps the last step from overshooting.
        if (OrgMovement.VelocityValue < MaxVelocity)
        {
            OrgMovement.VelocityValue += DeltaVelocity;
 
            if (OrgMovement.VelocityValue > MaxVelocity)
            {
                OrgMovement.VelocityValue = MaxVelocity;
            }            
        }

    }
}
