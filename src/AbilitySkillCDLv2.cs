/*
 * Holds its own 0.15 cooldown reduction fraction and, when used, discards the held Lv1 ability. It
 * derives from Ability, not from SkillCDLv1.
 */
using UnityEngine;

public class AbilitySkillCDLv2 : Ability
{
    public float Percent = 0.15f;

    public override void UseAbility()
    {
        base.UseAbility();

        // 丢弃前面的技能
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SkillCDLv1.DiscardAbility();
    }
    public virtual float GetCDReducePercent()
    {
        return Percent;
    }
}
