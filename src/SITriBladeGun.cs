/// <summary>
/// Presents the TriBladeGun skill as an item with fixed strings and an icon, and fetches the
/// player's SkillTriBladeGun through GamePlayCtrl. The upgrade shortens CDTimeSec on that shared
/// skill: at level 3, a 4 s cooldown becomes 4 − 4×0.1×2 = 3.2 s.
/// </summary>
public class SITriBladeGun : SkillItem
{
    public override string GetName()
    {
        return "si_tri_blade_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_tri_blade_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/TriBladeGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.TriBladeGun;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_tri_blade_gun";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first takes 10% off the cooldown.
        SkillTriBladeGun skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.TriBladeGun;
        skill.CDTimeSec -= skill.CDTimeSec * 0.1f * (GetUpLevel() - 1);
    }
}
