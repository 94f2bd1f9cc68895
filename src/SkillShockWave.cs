using UnityEngine;

/// <summary>
/// Sends a shock wave from TheGun; its bullet's BulletForce pushes the monsters back.
/// </summary>
public class SkillShockWave : Skill
{
    public Gun TheGun;

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        TheGun.ShootTarget = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
        TheGun.Fire();
        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillShockWave");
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
