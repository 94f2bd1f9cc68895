/// <summary>
/// Presents the WebGun skill as an item with fixed strings and an icon, bound to the player's
/// SkillWebGun from GamePlayCtrl. The upgrade scales WebDuration and HoldDuration by the same
/// factor: at level 2, a 3 s web and a 2 s hold become 3.3 s and 2.2 s. GetUnlockPrice is
/// overridden to 0, so the item is free to unlock.
/// </summary>
public class SIWebGun : SkillItem
{
    public override string GetName()
    {
        return "si_web_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_web_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/WebGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.WebGun;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_web_gun";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first makes the web last and hold 10% longer.
        SkillWebGun skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.WebGun;
        skill.WebDuration += skill.WebDuration * 0.1f * (GetUpLevel() - 1);
        skill.HoldDuration += skill.HoldDuration * 0.1f * (GetUpLevel() - 1);
    }

    // 开局即可使用：奖励池除已装备的两个技能外至少还要有两个可选（耀斑照明下不算光类技能）
    public override int GetUnlockPrice()
    {
        return 0;
    }
}
