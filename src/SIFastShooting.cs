public class SIFastShooting : SkillItem
{
    public override string GetName()
    {
        return "si_fast_shooting";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_fast_shooting";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/FastShooting";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.FastShooting;
    }
}
