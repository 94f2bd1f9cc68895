public class SIBigRoundExplosion : SkillItem
{
    public override string GetName()
    {
        return "si_big_round_explosion";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_big_round_explosion";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/BigRoundExplosion";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.BigRoundExplosion;
    }
}
