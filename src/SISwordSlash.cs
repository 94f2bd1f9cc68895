public class SISwordSlash : SkillItem
{
    public override string GetName()
    {
        return "si_sword_slash";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_sword_slash";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/SwordSlash";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SwordSlash;
    }
}
