/*
 * Weapon item for GunPackage.FlameGun, with fixed name, description and icon strings.
 */
using UnityEngine;
public class WIFlameGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_flame_gun";
    }

    public override string GetDescribe()
    {
        return "itemdesc_wp_flame_gun";
    }

    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/flame_gun";
    }

    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.FlameGun;
    }

    public override void RunEffect()
    {
        base.RunEffect();
        // Each use, after the base effect, adds 1 to GunFlameUseCnt in RuntimeStat's cache.
        MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.GunFlameUseCnt, 1);
    }
}
