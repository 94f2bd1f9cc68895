public class SIAttUp : SkillItem
{
    public override string GetName()
    {
        return "si_att_up";
    }

    public override string GetDescribe()
    {
        return "itemdesc_si_att_up";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Skills/AttUp";
    }

    public override Skill GetSkill()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.AttUp;
    }
}
