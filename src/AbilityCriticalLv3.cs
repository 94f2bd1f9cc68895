/*
 * Activates like level 1, then calls DiscardAbility on the player's level 1 critical ability and
 * then on its level 2 one.
 */
using UnityEngine;

public class AbilityCriticalLv3 : AbilityCriticalLv1 
{
    public override void UseAbility()
    {
        base.UseAbility();

        //取消Level 1、Level 2
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv1.DiscardAbility();
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv2.DiscardAbility();
    }
}
