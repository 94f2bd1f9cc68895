/*
 * Discards the held Lv1 max-HP ability, then calls MaxHPPlus once more on the player.
 */
using UnityEngine;

public class AbilityMaxHPLv2 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();

        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MaxHPLv1.DiscardAbility();

        MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHPPlus();
    }
}
