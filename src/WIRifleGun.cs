/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out Rifle from
 * the player's GunPackage.
 */
using UnityEngine;
public class WIRifleGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_rifle_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_rifle_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/rifle";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Rifle;
    }
}
