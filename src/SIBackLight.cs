public class SIBackLight : SkillItem
{
    public override string GetName()
    {
        return "si_back_light";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_back_light";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/BackLight";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.BackLight;
    }
}
