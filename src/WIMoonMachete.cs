/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out
 * MoonMechete from the player's GunPackage.
 */
using UnityEngine;
public class WIMoonMachete : WeaponItem
{
    public override string GetName()
    {
        return "wp_moon_machete";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_moon_machete";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/moon_machete";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.MoonMechete;
    }
}
