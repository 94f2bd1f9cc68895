public class SIShockWave : SkillItem
{
    public override string GetName()
    {
        return "si_shock_wave";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_shock_wave";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/ShockWave";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ShockWave;
    }
}
