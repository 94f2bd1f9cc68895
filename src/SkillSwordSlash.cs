using UnityEngine;

/// <summary>
/// One sword slash from TheGun toward the aim point; the gun's name (SwordSlashGun) gives its sound.
/// </summary>
public class SkillSwordSlash : Skill
{
    public Gun TheGun;

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        TheGun.ShootTarget = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
        TheGun.Fire();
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
