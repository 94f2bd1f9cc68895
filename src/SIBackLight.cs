/// <summary>
/// Presents the BackLight skill as an item with fixed strings and an icon, and returns the player's
/// SkillBackLight from GamePlayCtrl. The upgrade lengthens that skill's Duration in place: level 2
/// turns 5 s into 5.5 s, and level 1 leaves it unchanged because the factor is zero.
/// </summary>
public class SIBackLight : SkillItem
{
    public override string GetName()
    {
        return "si_back_light";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_back_light";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/BackLight";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.BackLight;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_back_light";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration.
        SkillBackLight skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.BackLight;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }
}
