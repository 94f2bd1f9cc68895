public class SITraps : SkillItem
{
    public override string GetName()
    {
        return "si_traps";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_traps";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/Traps";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Traps;
    }
}
