/// <summary>
/// Presents the MirrorGun skill as an item with fixed strings and an icon, and returns the player's
/// SkillMirrorGun from GamePlayCtrl. The upgrade lengthens how long the mirrored gun fires by
/// raising Duration in place: at level 4, 5 s becomes 5 + 5×0.1×3 = 6.5 s.
/// </summary>
public class SIMirrorGun : SkillItem
{
    public override string GetName()
    {
        return "si_mirror_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_mirror_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/MirrorGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.MirrorGun;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_mirror_gun";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration.
        SkillMirrorGun skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.MirrorGun;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }
}
