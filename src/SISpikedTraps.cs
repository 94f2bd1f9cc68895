/// <summary>
/// Presents the SpikedTraps skill as an item with fixed strings and an icon, and fetches the
/// player's SkillSpikedTraps through GamePlayCtrl. The upgrade lengthens the traps by raising
/// Duration in place: at level 3, a 10 s duration becomes 10 + 10×0.1×2 = 12 s.
/// </summary>
public class SISpikedTraps : SkillItem
{
    public override string GetName()
    {
        return "si_spiked_traps";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_spiked_traps";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/SpikedTraps";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SpikedTraps;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_spiked_traps";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration.
        SkillSpikedTraps skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SpikedTraps;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }
}
