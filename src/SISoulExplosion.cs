public class SISoulExplosion : SkillItem
{
    public override string GetName()
    {
        return "si_soul_explosion";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_soul_explosion";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/SoulExplosion";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SoulExplosion;
    }
}
