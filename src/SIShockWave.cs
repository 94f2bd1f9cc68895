/// <summary>
/// Presents the ShockWave skill as an item with fixed strings and an icon, and returns the player's
/// SkillShockWave from GamePlayCtrl. The upgrade shortens CDTimeSec on that shared skill: at level
/// 3, an 8 s cooldown becomes 8 − 8×0.1×2 = 6.4 s.
/// </summary>
public class SIShockWave : SkillItem
{
    public override string GetName()
    {
        return "si_shock_wave";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_shock_wave";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/ShockWave";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ShockWave;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_shock_wave";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first takes 10% off the cooldown.
        SkillShockWave skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ShockWave;
        skill.CDTimeSec -= skill.CDTimeSec * 0.1f * (GetUpLevel() - 1);
    }
}
