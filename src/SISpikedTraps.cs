public class SISpikedTraps : SkillItem
{
    public override string GetName()
    {
        return "si_spiked_traps";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_spiked_traps";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/SpikedTraps";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SpikedTraps;
    }
}
