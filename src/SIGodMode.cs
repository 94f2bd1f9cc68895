/// <summary>
/// Presents the GodMode skill as an item with fixed strings and an icon path, and fetches the
/// player's SkillGodMode through GamePlayCtrl. The upgrade lengthens the shield time by raising
/// Duration on that shared object: level 2 turns the 3 s default into 3.3 s.
/// </summary>
public class SIGodMode : SkillItem
{
    public override string GetName()
    {
        return "si_god_mode";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_god_mode";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/GodMode";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GodMode;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_god_mode";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration.
        SkillGodMode skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GodMode;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }
}
