/*
 * Describes the crossbow weapon item by its name and description keys, icon path and the player's
 * crossbow gun; RunEffect only defers to the base class.
 */
using UnityEngine;
public class WICrossbow : WeaponItem
{
    public override string GetName()
    {
        return "wp_crossbow";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_crossbow";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/Crossbow";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.CrossBowGun;
    }

    public override void RunEffect()
    {
        base.RunEffect();
    }
}
