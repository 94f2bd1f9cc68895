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

    // 教学关卡给出的技能，开局即可使用
    public override int GetUnlockPrice()
    {
        return 0;
    }
}
