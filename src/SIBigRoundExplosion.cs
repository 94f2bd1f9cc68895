/// <summary>
/// Presents the BigRoundExplosion skill as an item with fixed name, description, icon and upgrade
/// strings, and reaches the player's SkillBigRoundExplosion through GamePlayCtrl each time. The
/// upgrade writes a lower CDTimeSec onto that shared skill: at level 4, a 10 s cooldown becomes 10
/// − 10×0.1×3 = 7 s.
/// </summary>
public class SIBigRoundExplosion : SkillItem
{
    public override string GetName()
    {
        return "si_big_round_explosion";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_big_round_explosion";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/BigRoundExplosion";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.BigRoundExplosion;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_big_round_explosion";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first takes 10% off the cooldown.
        SkillBigRoundExplosion skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.BigRoundExplosion;
        skill.CDTimeSec -= skill.CDTimeSec * 0.1f * (GetUpLevel() - 1);
    }
}
