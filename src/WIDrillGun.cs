/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out DrillGun
 * from the player's GunPackage.
 */
using UnityEngine;
public class WIDrillGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_drill_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_drill_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/drill_gun";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.DrillGun;
    }
}
