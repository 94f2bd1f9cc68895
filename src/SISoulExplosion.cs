/// <summary>
/// Presents the SoulExplosion skill as an item with fixed strings and an icon, tied to the player's
/// SkillSoulExplosion via GamePlayCtrl. The upgrade raises BaseAtt by multiplying by (level − 1)
/// before dividing by 10, so a BaseAtt of 30 at level 2 becomes 30 + 30/10 = 33.
/// </summary>
public class SISoulExplosion : SkillItem
{
    public override string GetName()
    {
        return "si_soul_explosion";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_soul_explosion";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/SoulExplosion";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SoulExplosion;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_soul_explosion";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the attack.
        SkillSoulExplosion skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SoulExplosion;
        skill.BaseAtt += skill.BaseAtt * (GetUpLevel() - 1) / 10;
    }
}
