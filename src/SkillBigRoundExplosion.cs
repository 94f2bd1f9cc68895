using UnityEngine;

/// <summary>
/// One big round explosion from TheGun that hits everything around the player.
/// </summary>
public class SkillBigRoundExplosion : Skill
{
    public Gun TheGun;

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        TheGun.ShootTarget = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
        TheGun.Fire();
        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BigRoundExplosion");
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
