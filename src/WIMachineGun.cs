/*
 * Describes the standard machine gun weapon item: fixed name and description strings, an icon path
 * under Sprites/UI/Icons/Guns, and the GunPackage's MachineGun as its gun. RunEffect only calls
 * the base.
 */
using UnityEngine;

public class WIMachineGun : WeaponItem
{
    public override string GetName()
    {
        return "wp_machine_gun";
    }
    public override string GetDescribe()
    {
        return "itemdesc_wp_machine_gun";
    }
    public override string GetIconPath()
    {
        return "Sprites/UI/Icons/Guns/machinegun";
    }
    public override Gun GetGun()
    {
        return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.MachineGun;
    }

    public override void RunEffect()
    {
        base.RunEffect();
    }
}
