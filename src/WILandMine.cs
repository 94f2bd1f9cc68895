/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out
 * MineBombGun from the player's GunPackage.
 */
using UnityEngine;
public class WILandMine : WeaponItem
{
    public override string GetName()
    {
        return "wp_land_mine";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_land_mine";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/landmine";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.MineBombGun;
    }
}
