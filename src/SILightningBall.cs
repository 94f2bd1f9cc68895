public class SILightningBall : SkillItem
{
    public override string GetName()
    {
        return "si_lightning_ball";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_lightning_ball";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/LightningBall";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.LightningBall;
    }
}
