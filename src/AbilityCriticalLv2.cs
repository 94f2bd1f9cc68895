/*
 * Activates like level 1, then calls DiscardAbility on the player's level 1 critical ability.
 */
using UnityEngine;

public class AbilityCriticalLv2 : AbilityCriticalLv1
{
    public override void UseAbility()
    {
        base.UseAbility();

        //取消Level 1
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv1.DiscardAbility();
    }
}
