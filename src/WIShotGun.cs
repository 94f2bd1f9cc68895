/*
 * Weapon item whose name, description and icon path are fixed strings; GetGun hands out ShotGun
 * from the player's GunPackage.
 */
using UnityEngine;
public class WIShotGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_shot_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_shot_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/shotgun";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.ShotGun;
    }
}
