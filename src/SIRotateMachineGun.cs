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
}
