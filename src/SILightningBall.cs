/// <summary>
/// Presents the LightningBall skill as an item with fixed name, description, icon and upgrade
/// strings, and fetches the player's SkillLightningBall via GamePlayCtrl. The upgrade lowers
/// CDTimeSec on that shared skill: at level 2, a 5 s cooldown becomes 5 − 5×0.1×1 = 4.5 s.
/// </summary>
public class SILightningBall : SkillItem
{
    public override string GetName()
    {
        return "si_lightning_ball";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_lightning_ball";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/LightningBall";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.LightningBall;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_lightning_ball";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first takes 10% off the cooldown.
        SkillLightningBall skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.LightningBall;
        skill.CDTimeSec -= skill.CDTimeSec * 0.1f * (GetUpLevel() - 1);
    }
}
