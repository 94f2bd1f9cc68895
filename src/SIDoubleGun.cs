public class SIDoubleGun : SkillItem
{
    public override string GetName()
    {
        return "si_double_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_double_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/DoubleGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.DoubleGun;
    }
}
