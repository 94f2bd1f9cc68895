using UnityEngine;

/// <summary>
/// Fires TheGun once toward the aim point.
/// </summary>
public class SkillAlugen : Skill
{
    public Gun TheGun;

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        TheGun.ShootTarget = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
        TheGun.Fire();
        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillAlugen");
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
