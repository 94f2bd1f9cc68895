using UnityEngine;

/// <summary>
/// The visible and audible side of the invincibility after a hit: GuardPlayer uses it by name after
/// every hit that does not kill, even while skills are forbidden. The shield shows for the player's
/// DamageProtectionDuration.
/// </summary>
public class SkillSelfProtect : Skill
{
    public GameObject ShieldGO;

    public SkillSelfProtect()
    {
        // 受击后必定触发，不受技能封印影响，也没有冷却
        CanForbidden = false;
        CDTimeSec = 0f;
    }

    public override void RunSkillEffect()
    {
        ShieldGO.SetActive(true);
        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillSelfProtect");
        Invoke("OnSkillEffectFinish", GamePlayCtrl.Instance.Player.DamageProtectionDuration);
    }

    public override void OnSkillEffectFinish()
    {
        ShieldGO.SetActive(false);
        base.OnSkillEffectFinish();
    }
}
