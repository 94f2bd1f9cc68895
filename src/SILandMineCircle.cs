/// <summary>
/// Presents the LandMineCircle skill as an item with fixed strings and an icon, tied to the
/// player's SkillLandMineCircle from GamePlayCtrl. The upgrade adds whole mines rather than a
/// percentage, so 8 mines at level 3 become 10, which the skill then spaces 360/10 = 36° apart.
/// </summary>
public class SILandMineCircle : SkillItem
{
    public override string GetName()
    {
        return "si_land_mine_circle";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_land_mine_circle";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/LandMineCircle";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.LandMineCircle;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_land_mine_circle";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first lays one more mine.
        SkillLandMineCircle skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.LandMineCircle;
        skill.MineCnt += GetUpLevel() - 1;
    }
}
