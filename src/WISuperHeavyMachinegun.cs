/*
 * Describes the super heavy machinegun weapon item with fixed strings, an icon path and the
 * GunPackage's SuperHeavyMachinegun as its gun. AbilityMachinegunCmpntLv1 creates one and runs its
 * effect after removing a machine gun.
 */
using UnityEngine;

public class WISuperHeavyMachinegun: WeaponItem
{
    public override string GetName()
    {
        return "wp_super_heavy_machinegun";
    }
    public override string GetDescribe()
    {
        return "itemdesc_wp_super_heavy_machinegun";
    }
    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/super_heavy_machinegun";
    }
    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.SuperHeavyMachinegun;
    }

    public override void RunEffect()
    {
        base.RunEffect();
    }
}
