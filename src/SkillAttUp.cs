using UnityEngine;

/// <summary>
/// Raises the attack of the guns that can use the upgrade bonus (Gun.CanUseUpAtt) by
/// AdditionPercent for Duration seconds, then takes the same amount back.
/// </summary>
public class SkillAttUp : Skill
{
    public float Duration = 5f;
    public float AdditionPercent = 0.5f;

    public override void RunSkillEffect()
    {
        GamePlayCtrl.Instance.Player.GunPackage.AddAttUpPercent(AdditionPercent);
        Invoke("OnSkillEffectFinish", Duration);
    }

    public override void OnSkillEffectFinish()
    {
        GamePlayCtrl.Instance.Player.GunPackage.AddAttUpPercent(-AdditionPercent);
        base.OnSkillEffectFinish();
    }
}
