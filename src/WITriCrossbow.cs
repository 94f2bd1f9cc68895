/*
 * Describes the tri-crossbow weapon item by its name and description keys, icon path and the
 * player's tri-crossbow gun; RunEffect only defers to the base class.
 */
using UnityEngine;
public class WITriCrossbow : WeaponItem
{
    public override string GetName()
    {
        return "wp_tri_crossbow";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_tri_crossbow";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/tri_crossbow";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.TriCrossbow;
    }

    public override void RunEffect()
    {
        base.RunEffect();
    }
}
