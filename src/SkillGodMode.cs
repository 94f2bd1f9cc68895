using UnityEngine;

/// <summary>
/// Invincible for Duration seconds: GuardPlayer.OnHit takes no HP while this skill is Running.
/// </summary>
public class SkillGodMode : Skill
{
    public float Duration = 3f;
    public GameObject ShieldGO;

    public override void RunSkillEffect()
    {
        ShieldGO.SetActive(true);
        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillGodMode");
        Invoke("OnSkillEffectFinish", Duration);
    }

    public override void OnSkillEffectFinish()
    {
        ShieldGO.SetActive(false);
        base.OnSkillEffectFinish();
    }
}
