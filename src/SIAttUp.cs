/// <summary>
/// Presents the AttUp skill as an item with fixed strings and an icon path, and fetches the
/// player's SkillAttUp through GamePlayCtrl. The upgrade scales Duration and AdditionPercent on
/// that same object: at level 3, a 5 s duration and a 0.5 bonus become 5 + 5×0.2 = 6 s and 0.6.
/// </summary>
public class SIAttUp : SkillItem
{
    public override string GetName()
    {
        return "si_att_up";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_att_up";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/AttUp";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.AttUp;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_att_up";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration and to the attack bonus.
        SkillAttUp skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.AttUp;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
        skill.AdditionPercent += skill.AdditionPercent * 0.1f * (GetUpLevel() - 1);
    }
}
