public class SITriBladeGun : SkillItem
{
    public override string GetName()
    {
        return "si_tri_blade_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_tri_blade_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/TriBladeGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.TriBladeGun;
    }
}
