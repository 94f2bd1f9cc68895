/*
 * Replaces an equipped machine gun with the super heavy machinegun. Slot 0 is checked first, then
 * slot 1; the first slot holding a WIMachineGun is emptied, then a new WISuperHeavyMachinegun item
 * runs its effect. With no machine gun in either slot, nothing changes.
 */
using UnityEngine;

public class AbilityMachinegunCmpntLv1 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();

        if(MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item != null
            && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item is WIMachineGun)
        {
            MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.TakeOffGun(0);

            new WISuperHeavyMachinegun().RunEffect();

        }
        else if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item != null
            && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item is WIMachineGun)
        {
            MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.TakeOffGun(1);

            new WISuperHeavyMachinegun().RunEffect();
        }
    }
}
