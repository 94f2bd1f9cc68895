/*
 * Discards both lower max-HP levels from the ability package, Lv1 and then Lv2, then calls
 * MaxHPPlus once more on the player.
 */
using UnityEngine;

public class AbilityMaxHPLv3 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();

        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MaxHPLv1.DiscardAbility();
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MaxHPLv2.DiscardAbility();

        MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHPPlus();
    }
}
