public class SIGodMode : SkillItem
{
    public override string GetName()
    {
        return "si_god_mode";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_god_mode";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/GodMode";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GodMode;
    }
}
