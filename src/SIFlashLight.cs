/// <summary>
/// Presents the FlashLight skill as an item with fixed strings and an icon, and returns the
/// player's SkillFlashLight via GamePlayCtrl. The upgrade raises LightStayDuration in place: at
/// level 3, a 2 s stay becomes 2 + 2×0.1×2 = 2.4 s. GetUnlockPrice is overridden to return 0.
/// </summary>
public class SIFlashLight : SkillItem
{
    public override string GetName()
    {
        return "si_flash_light";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_flash_light";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/FlashLight";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.FlashLight;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_flash_light";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first keeps the light 10% longer.
        SkillFlashLight skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.FlashLight;
        skill.LightStayDuration += skill.LightStayDuration * 0.1f * (GetUpLevel() - 1);
    }

    // 教学关卡给出的技能，开局即可使用
    public override int GetUnlockPrice()
    {
        return 0;
    }
}
