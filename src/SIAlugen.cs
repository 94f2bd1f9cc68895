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
}
