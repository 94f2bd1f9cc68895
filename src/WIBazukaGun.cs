/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out BazukaGun
 * from the player's GunPackage.
 */
using UnityEngine;
public class WIBazukaGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_bazuka_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_bazuka_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/bazuka";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.BazukaGun;
    }
}
