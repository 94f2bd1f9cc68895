/*
 * Activates the level 1 fade cycle, then calls DiscardAbility on the player's level 1 defense
 * ball.
 */
using UnityEngine;

public class AbilityDefenseBallLv2 : AbilityDefenseBallLv1 
{
    public override void UseAbility()
    {
        base.UseAbility();

        //取消Level 1
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.DefenseBallLv1.DiscardAbility();
    }
}
