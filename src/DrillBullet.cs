/*
 * A bullet that drills for a timed period and then goes back. StartDrill plays "Drill", turns the
 * collider on and schedules StopDrill. StopDrill turns the collider off and plays "GoBack".
 * ReuseReset leaves the collider off until StartDrill runs, and OnDead is overridden to halt
 * movement, the collider and particles before the object is hidden.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class DrillBullet : Bullet
{
    public float DrillDuration = 0.6f;

    public override void OnDead()
    {
        if(_movement != null)
        {
            _movement.VelocityValue = 0;
            _movement.Runable = false;
        }
        if(_collider != null)
        {
            _collider.enabled = false;
        }
        if(PS != null)
        {
            PS.Clear(true);
            PS.Stop(true);
        }

        gameObject.SetActive(false);
    }

    public void StartDrill()
    {
        SAnimator.PlayAnimByName("Drill");
        ResumeCollider();

        // While fast shooting is Running, the drill lasts longer. For example, 0.6 s with an
        // addition of 0.2 gives 0.6 × 1.2 = 0.72 s.
        if(GamePlayCtrl.Instance.Player.SkillPackage.FastShooting.State == Skill.EState.Running)
        {
            // Invoke finds StopDrill by its string name, so renaming that method breaks this call
            // without any compile error.
            Invoke("StopDrill", DrillDuration * (1 + GamePlayCtrl.Instance.Player.SkillPackage.FastShooting.GetRuntimeAdditionPercent()));
        } else
        {
            Invoke("StopDrill", DrillDuration);
        }
    }

    public void StopDrill()
    {
        StopCollider();
        SAnimator.PlayAnimByName("GoBack");
    }

    public override void ReuseReset()
    {
        base.ReuseReset();
        StopCollider();
    }
}
