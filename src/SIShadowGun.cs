/// <summary>
/// Presents the ShadowGun skill as an item with fixed strings and an icon, and fetches the player's
/// SkillShadowGun through GamePlayCtrl. The upgrade raises that skill's Duration in place: at level
/// 2, a 4 s duration becomes 4 + 4×0.1×1 = 4.4 s.
/// </summary>
public class SIShadowGun : SkillItem
{
    public override string GetName()
    {
        return "si_shadow_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_shadow_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/ShadowGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ShadowGun;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_shadow_gun";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration.
        SkillShadowGun skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ShadowGun;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }
}
