/// <summary>
/// Presents the DoubleGun skill as an item with fixed strings and an icon path, and fetches the
/// player's SkillDoubleGun through GamePlayCtrl. The upgrade lengthens how long the copied gun
/// lasts by raising Duration in place: at level 3, 5 s becomes 5 + 5×0.1×2 = 6 s.
/// </summary>
public class SIDoubleGun : SkillItem
{
    public override string GetName()
    {
        return "si_double_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_double_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/DoubleGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.DoubleGun;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_double_gun";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration.
        SkillDoubleGun skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.DoubleGun;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }
}
