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
}
