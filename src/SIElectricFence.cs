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
}
