/*
 * Activates the level 1 fade cycle, then calls DiscardAbility on the player's level 1 defense ball
 * and then on its level 2 one.
 */
using UnityEngine;

public class AbilityDefenseBallLv3 : AbilityDefenseBallLv1 
{
    public override void UseAbility()
    {
        base.UseAbility();

        //取消Level 1, Level 2
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.DefenseBallLv1.DiscardAbility();
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.DefenseBallLv2.DiscardAbility();
    }
}
