/*
 * Reuses Lv1's Addition field, 0.15 by default, and when used discards the held MoneyLv1 ability.
 */
using UnityEngine;

public class AbilityMoneyLv2 : AbilityMoneyLv1
{
    public override void UseAbility()
    {
        base.UseAbility();

        // 丢弃前面的技能
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MoneyLv1.DiscardAbility();
    }


}
