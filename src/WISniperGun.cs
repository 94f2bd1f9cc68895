/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out SniperGun
 * from the player's GunPackage.
 */
using UnityEngine;
public class WISniperGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_sniper_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_sniper_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/sniper_gun";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.SniperGun;
    }
}
