/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out
 * AssaultRifleGun from the player's GunPackage.
 */
using UnityEngine;
public class WIAssaultRifleGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_assault_rifle_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_assault_rifle_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/assault_rifle";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.AssaultRifleGun;
    }
}
