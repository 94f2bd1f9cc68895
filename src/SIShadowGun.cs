public class SIShadowGun : SkillItem
{
    public override string GetName()
    {
        return "si_shadow_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_shadow_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/ShadowGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ShadowGun;
    }
}
