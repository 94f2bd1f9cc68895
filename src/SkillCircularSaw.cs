using UnityEngine;

/// <summary>
/// Throws saw blades from TheGun toward the aim point.
/// </summary>
public class SkillCircularSaw : Skill
{
    public Gun TheGun;

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        TheGun.ShootTarget = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
        TheGun.Fire();
        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillCircularSaw");
        // Fires only briefly; the bullets live on by themselves.
        Invoke("OnSkillEffectFinish", 0.2f);
    }

    public override void OnSkillEffectFinish()
    {
        TheGun.StopFire();
        TheGun.gameObject.SetActive(false);
        base.OnSkillEffectFinish();
    }
}
