/// <summary>
/// Presents the RotateMachineGun skill as an item with fixed strings and an icon path, bound to the
/// player's SkillRotateMachineGun from GamePlayCtrl. The upgrade lengthens the spin-and-fire time
/// by raising Duration on that object: level 3 turns the 5 s default into 6 s.
/// </summary>
public class SIRotateMachineGun : SkillItem
{
    public override string GetName()
    {
        return "si_rotate_machine_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_rotate_machine_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/RotateMachineGun";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.RotateMachineGun;
    }

    public override string GetUpgradeDesc()
    {
        return "up_si_rotate_machine_gun";
    }

    public override void RunUpgradedEffect()
    {
        // Each upgrade level past the first adds 10% to the duration.
        SkillRotateMachineGun skill = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.RotateMachineGun;
        skill.Duration += skill.Duration * 0.1f * (GetUpLevel() - 1);
    }
}
