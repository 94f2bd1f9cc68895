/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out LaserGun
 * from the player's GunPackage.
 */
using UnityEngine;
public class WILaserGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_laser_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_laser_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/laser_gun";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.LaserGun;
    }
}
