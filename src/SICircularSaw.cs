/// <summary>
/// Presents the CircularSaw skill as an item with fixed strings and an icon, and returns the
/// player's SkillCircularSaw from GamePlayCtrl. The upgrade shortens its CDTimeSec in place, so
/// level 2 turns 10 s into 9 s. GetUnlockPrice is overridden to return 0, which makes the item free
/// to unlock.
/// </summary>
public class SICircularSaw : SkillItem
{
    public override string GetName()
    {
        return "si_circular_saw";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_circular_saw";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/CircularSaw";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.CircularSaw;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_circular_saw";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first takes 10% off the cooldown.
        SkillCircularSaw skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.CircularSaw;
        skill.CDTimeSec -= skill.CDTimeSec * 0.1f * (GetUpLevel() - 1);
    }

    // 教学关卡给出的技能，开局即可使用
    public override int GetUnlockPrice()
    {
        return 0;
    }
}
