/// <summary>
/// Presents the SwordSlash skill as an item with fixed strings and an icon path, and returns the
/// player's SkillSwordSlash from GamePlayCtrl. The upgrade lowers CDTimeSec on that shared skill:
/// at level 2, a 6 s cooldown becomes 6 − 6×0.1×1 = 5.4 s.
/// </summary>
public class SISwordSlash : SkillItem
{
    public override string GetName()
    {
        return "si_sword_slash";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_sword_slash";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/SwordSlash";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SwordSlash;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_sword_slash";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first takes 10% off the cooldown.
        SkillSwordSlash skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SwordSlash;
        skill.CDTimeSec -= skill.CDTimeSec * 0.1f * (GetUpLevel() - 1);
    }
}
