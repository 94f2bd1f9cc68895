public class SILaserCannon : SkillItem
{
    public override string GetName()
    {
        return "si_laser_cannon";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_laser_cannon";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/LaserCannon";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.LaserCannon;
    }
}
