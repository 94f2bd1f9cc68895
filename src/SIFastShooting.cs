/// <summary>
/// Presents the FastShooting skill as an item with fixed strings and an icon, and fetches the
/// player's SkillFastShooting through GamePlayCtrl. The upgrade scales both Duration and
/// AdditionPercent on that shared skill: at level 2, a 5 s duration and a 0.4 bonus become 5.5 s
/// and 0.44. GetUnlockPrice is overridden to 0, so the item costs nothing to unlock.
/// </summary>
public class SIFastShooting : SkillItem
{
    public override string GetName()
    {
        return "si_fast_shooting";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_fast_shooting";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/FastShooting";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.FastShooting;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_fast_shooting";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration and to the fire rate bonus.
        SkillFastShooting skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.FastShooting;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
        skill.AdditionPercent += skill.AdditionPercent * 0.1f * (GetUpLevel() - 1);
    }

    // 开局即可使用：奖励池除已装备的两个技能外至少还要有两个可选（耀斑照明下不算光类技能）
    public override int GetUnlockPrice()
    {
        return 0;
    }
}
