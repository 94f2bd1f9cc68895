/// <summary>
/// Presents the LaserCannon skill as an item with fixed strings and an icon, and reaches the
/// player's SkillLaserCannon through GamePlayCtrl. The upgrade scales only BulletDuration in place:
/// at level 3, a 2 s beam becomes 2 + 2×0.1×2 = 2.4 s, and level 1 changes nothing.
/// </summary>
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

    public override string GetUpgradeDesc()
    {
        return "up_si_laser_cannon";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first fires the laser 10% longer; the charge time stays.
        SkillLaserCannon skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.LaserCannon;
        skill.BulletDuration += skill.BulletDuration * 0.1f * (GetUpLevel() - 1);
    }
}
