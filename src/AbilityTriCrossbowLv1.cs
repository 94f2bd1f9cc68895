/*
 * Swaps an equipped crossbow for the tri-crossbow. Slot 0 is checked before slot 1, so only one
 * crossbow is replaced even if both slots hold one. Nothing happens if neither slot does.
 */
using UnityEngine;
public class AbilityTriCrossbowLv1 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();

        if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item != null && typeof(WICrossbow).IsInstanceOfType(MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item))
        {
            // The crossbow is taken off before the tri-crossbow item's effect runs.
            MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.TakeOffGun(0);
            new WITriCrossbow().RunEffect();
        }
        else if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item != null && typeof(WICrossbow).IsInstanceOfType(MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item))
        {
            MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.TakeOffGun(1);
            new WITriCrossbow().RunEffect();
        }
    }
}
