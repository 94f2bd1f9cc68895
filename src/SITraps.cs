/// <summary>
/// Presents the Traps skill as an item with fixed strings and an icon, and reaches the player's
/// SkillTraps via GamePlayCtrl. The upgrade raises Duration in place: level 2 turns a 10 s duration
/// into 11 s, and level 1 leaves it unchanged.
/// </summary>
public class SITraps : SkillItem
{
    public override string GetName()
    {
        return "si_traps";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_traps";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/Traps";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Traps;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_traps";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration.
        SkillTraps skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Traps;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }
}
