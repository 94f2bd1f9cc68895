/*
 * A skill that briefly fires its gun. RunSkillEffect shows the gun, aims it at the light sector's
 * shoot point, sets its attack and fires. After 0.2 s, the finish step stops and hides the gun and
 * then starts the base cooldown.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class SkillElectricFence : Skill
{
    public Gun TheGun;

    public int Att;
    public float Duration = 3f;

    public int GetAtt()
    {
		return Att;
    }

    public float GetDuration()
    {
        return Duration;
    }

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        TheGun.ShootTarget = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
		TheGun.Att = GetAtt();
        TheGun.Fire();

        // The gun always fires for a fixed 0.2 s here. Duration is only returned through
        // GetDuration.
        Invoke("OnSkillEffectFinish", 0.2f);
    }

    public override void OnSkillEffectFinish()
    {
        TheGun.StopFire();
        TheGun.gameObject.SetActive(false);
        // The base call comes last, so the gun is already stopped before the cooldown starts.
        base.OnSkillEffectFinish();
    }
}
