/*
 * Pink jumping enemy that turns its jump movement's state changes into animations. After each hit
 * it survives, it picks a random sideways direction for its next jump. Awake runs the base setup
 * first, then hooks the callback onto the movement component.
 */
using UnityEngine;

public class EnemyJumpPink : Enemy
{
    public JumpMovement JumpMovement;

    protected override void Awake()
    {
        base.Awake();

        // The cast assumes BodyMovement is a JumpMovement; any other movement type throws here.
        JumpMovement = (JumpMovement)BodyMovement;
        // Plain assignment replaces any callback already set on the movement.
        JumpMovement.OnStateChange = OnJumpStateChangeDo;
    }

    public void OnJumpStateChangeDo()
    {
        if (JumpMovement.State == JumpMovement.EState.Jump)
        {
            SAnimator.PlayAnimByName("Jump");
        }
        else if (JumpMovement.State == JumpMovement.EState.Stand)
        {
            SAnimator.PlayAnimByName("Stand");
        }
    }

    protected override void OnHit(Bullet bullet, Collider2D collision, bool DoOnHitPESE = true, bool useHitPercent = false, float hitPercent = 1, bool cancelRecordBullet = false)
    {
        base.OnHit(bullet, collision, DoOnHitPESE, useHitPercent, hitPercent, cancelRecordBullet);

        // The new direction is only chosen when the hit did not kill the enemy.
        if (!HasDead())
        {
            int index = RandomUtil.RandomIdx(1, true);
            // Index 0 sends the next jump left and 1 sends it right; any other value gives no
            // sideways direction.
            if (index == 0)
            {
                JumpMovement.NextLandscapeDirection = JumpMovement.ELandscapeJumpDirection.Left;
            }
            else if (index == 1)
            {
                JumpMovement.NextLandscapeDirection = JumpMovement.ELandscapeJumpDirection.Right;
            }
            else
            {
                JumpMovement.NextLandscapeDirection = JumpMovement.ELandscapeJumpDirection.None;
            }
        }
    }
}
