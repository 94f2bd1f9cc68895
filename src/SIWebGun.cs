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
}
