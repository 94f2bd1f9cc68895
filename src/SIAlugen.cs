/// <summary>
/// Presents the Alugen skill as a pickable item with fixed name, description, icon and upgrade
/// strings, and looks up the player's live SkillAlugen through GamePlayCtrl. The upgrade cuts that
/// skill's CDTimeSec in place: at level 3, a 10 s cooldown becomes 10 − 10×0.1×2 = 8 s.
/// </summary>
public class SIAlugen : SkillItem
{
    public override string GetName()
    {
        return "si_alugen";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_alugen";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/Alugen";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Alugen;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_alugen";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first takes 10% off the cooldown.
        SkillAlugen skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Alugen;
        skill.CDTimeSec -= skill.CDTimeSec * 0.1f * (GetUpLevel() - 1);
    }
}
