/// <summary>
/// Presents the ElectricFence skill as an item with fixed strings and an icon, bound to the
/// player's SkillElectricFence from GamePlayCtrl. The upgrade raises Att by multiplying by (level −
/// 1) before dividing by 10, so an Att of 20 at level 3 gives 20 + 40/10 = 24. Duration grows by
/// the 0.1 factor. The unlock price is 0.
/// </summary>
public class SIElectricFence : SkillItem
{
    public override string GetName()
    {
        return "si_electric_fence";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_electric_fence";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/ElectricFence";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ElectricFence;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_electric_fence";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the attack and to the duration.
        SkillElectricFence skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ElectricFence;
        skill.Att += skill.Att * (GetUpLevel() - 1) / 10;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }

    // 开局即可使用：奖励池除已装备的两个技能外至少还要有两个可选（耀斑照明下不算光类技能）
    public override int GetUnlockPrice()
    {
        return 0;
    }
}
