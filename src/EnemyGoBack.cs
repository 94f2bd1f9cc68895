/*
 * Turns the enemy back once it has lost at least LoseHPPercentToGoBack of its HP while moving
 * Forward. It flips the Movement direction's y, sets a slower velocity, starts the Rotater, and
 * then calls the overridable OnGoBackDo hook. While moving BackWard, Update destroys the parent
 * object once local y reaches 6.1, and death idles the rotater.
 */
using UnityEngine;

public class EnemyGoBack : Enemy
{
    public enum EMoveState
    {
        Forward, BackWard //BackWard dont move towards player
    }
    public Rotater Rt;
    public EMoveState MoveState;
    public float LoseHPPercentToGoBack = 0.01f;
    public float GoBackVelocity = 0.3f;

    public float RotateBackSpeed = -3.0f;

    protected override void OnHit(Bullet bullet, Collider2D collision, bool DoOnHitPESE = true, bool useHitPercent = false, float hitPercent = 1.0f, bool cancelRecordBullet = false)
    {
        base.OnHit(bullet, collision);
        if (HasDead() == false)
        {
            int loseHP = HPMax - _hpCurrent;
            // The cast avoids integer division. For example, with HPMax 100 and HP 99, the
            // fraction is 1 / 100 = 0.01, which already meets the default threshold on the first
            // damage.
            float hpPercent = (float)loseHP / HPMax;
            // The Forward check makes the switch one-way, so later hits never flip the direction
            // again.
            if(hpPercent >= LoseHPPercentToGoBack && MoveState == EMoveState.Forward)
            {
                MoveState = EMoveState.BackWard;
                Movement m = GetComponent<Movement>();
                if(m != null)
                {
                    // The multiply is per component and flips only y, so a direction of (0.5, -1)
                    // becomes (0.5, 1).
                    m.Direction *= new Vector2(1.0f, -1.0f);
                    m.VelocityValue = GoBackVelocity;
                }
                if(Rt != null)
                {
                    Rt.State = Rotater.EState.Running;
                    Rt.Speed = RotateBackSpeed;
                }
                OnGoBackDo();
            }
        }
    }

    /// <summary>
    /// This is an empty hook for subclasses, called once right after the switch to BackWard.
    /// </summary>
    protected virtual void OnGoBackDo()
    {
    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);
        if(Rt != null)
        {
            Rt.State = Rotater.EState.Idle;
        }
    }

    protected override void Update()
    {
        base.Update();
        if(MoveState == EMoveState.BackWard)
        {
            if(transform.localPosition.y >= 6.1f)
            {
                // This destroys the parent, so the whole wrapper goes with this enemy.
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
