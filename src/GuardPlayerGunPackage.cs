/*
 * Holds the hero's two weapon slots, each a Gun paired with the WeaponItem it came from. _useSlot
 * picks which slot is in hand; the other slot is the backpack gun, and every getter keys off that
 * index. UseWeaponItem fills a slot and calls the player's SwitchGun when the filled slot is not
 * the one in hand. TakeOffGun stops and clears a slot, moves the hand off it, then pushes the
 * resulting current gun back to the player. A shared attack bonus percent is also kept here, and
 * Gun.GetAtt reads it through the player's package.
 */
using UnityEngine;

/// <summary>
/// 英雄携带的枪包
/// </summary>
[System.Serializable]
public class GuardPlayerGunPackage
{
    public GameObject AimRedLine;

    public Gun MachineGun;
    public Gun UziGun;
    public Gun Rifle;
    public Gun ShotGun;
    public Gun SniperGun;
    public Gun AssaultRifleGun;
    public Gun MineBombGun;
    public Gun LaserGun;
    public Gun HammerGun;
    public Gun FlameGun;
    public Gun BazukaGun;
    public Gun CrossBowGun;
    public Gun TriCrossbow;
    public Gun SuperHeavyMachinegun;
    public Gun LaserMachineGun;
    public Gun LaserAssaultRifleGun;
    public Gun MoonMechete;
    public Gun DrillGun;
    public Gun GrenadeGun;

    /// <summary>
    /// 枪支，插槽
    /// </summary>
    public Gun Slot0;
    public Gun Slot1;

    /// <summary>
    /// Index of the slot in hand, 0 or 1.
    /// </summary>
    private int _useSlot = 0;

    public WeaponItem Slot0Item;
    public WeaponItem Slot1Item;

    protected float _gunAttUpPercent;
    public int GetUseSlot()
    {
        return this._useSlot;
    }

    public Gun GetGunBySlot(int idx)
    {
        if (idx == 0)
        {
            return Slot0;
        }
        else if (idx == 1)
        {
            return Slot1;
        }
        return null;
    }

    /// <summary>
    /// 切换枪支
    /// </summary>
    public void SwitchGun()
    {
        // The hand toggles only when Slot1 is filled. With Slot1 empty, the hand is forced back to
        // slot 0.
        if (Slot1 != null)
        {
            if (_useSlot == 0)
            {
                _useSlot = 1;
            }
            else if (_useSlot == 1)
            {
                _useSlot = 0;
            }
        }
        else
        {
            if (_useSlot == 1)
            {
                _useSlot = 0;
            }
        }
    }

    /// <summary>
    /// 获取当前手上的枪
    /// </summary>
    public Gun GetCurrentGun()
    {
        // Besides returning the gun, this shows or hides AimRedLine to match the gun's
        // WithAimRedLine flag, so AimRedLine must be assigned. When the active slot is empty, it
        // falls back to Slot0 (which may itself be null) and leaves the red line as it was.
        Gun gun = null;
        if (_useSlot == 0)
        {
            gun = Slot0;
        }
        else if (_useSlot == 1)
        {
            gun = Slot1;
        }

        if (gun != null)
        {
            if (gun.WithAimRedLine)
            {
                this.AimRedLine.SetActive(true);
            }
            else
            {
                this.AimRedLine.SetActive(false);
            }
            return gun;
        }
        else
        {
            return this.Slot0;
        }
    }

    /// <summary>
    /// 获取背着的枪
    /// </summary>
    public Gun GetBackpackGun()
    {
        Gun gun = null;
        if (_useSlot == 0)
        {
            gun = Slot1;
        }
        else if (_useSlot == 1)
        {
            gun = Slot0;
        }

        return gun;
    }

    /// <summary>
    /// 获取空闲的枪的槽位，槽位分为左右两个
    /// </summary>
    public int GetFreeSlotIdx()
    {
        // Slot0 is preferred; -1 means both slots are full.
        if (Slot0 == null)
        {
            return 0;
        }
        if (Slot1 == null)
        {
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// 获取正在使用的枪
    /// </summary>
    public WeaponItem GetCurrentWeaponItem()
    {
        WeaponItem wi = null;
        if (_useSlot == 0)
        {
            wi = Slot0Item;
        }
        else if (_useSlot == 1)
        {
            wi = Slot1Item;
        }
        return wi;
    }

    /// <summary>
    /// 获取，可以用于调换使用的枪
    /// </summary>
    public WeaponItem GetCanSwitchWeaponItem()
    {
        WeaponItem wi = null;

        if (_useSlot == 0)
        {
            wi = Slot1Item;
        }
        else if (_useSlot == 1)
        {
            wi = Slot0Item;
        }

        return wi;
    }

    /// <summary>
    /// 包枪
    /// </summary>
    public void UseWeaponItem(int slot, WeaponItem wi)
    {
        Debug.Log("UseWeaponItem  " + slot);
        // An item that yields no gun leaves both slots and the hand untouched.
        Gun gun = wi.GetGun();
        if (gun == null)
        {
            return;
        }

        if (slot == 0)
        {
            Slot0 = gun;
            Slot0Item = wi;

            if (_useSlot != slot)
            {
                //如果是非正在使用的武器替换，那么，穿上此武器时自动调换至此武器
                GamePlayCtrl.Instance.Player.SwitchGun();
            }
        }
        else if (slot == 1)
        {
            Slot1 = gun;
            Slot1Item = wi;
            if (_useSlot != slot)
            {
                GamePlayCtrl.Instance.Player.SwitchGun();
            }
        }
    }

    /// <summary>
    /// 卸下指定插槽里武器
    /// </summary>
    public void TakeOffGun(int slot)
    {
        // Example: with both slots full and slot 0 in hand, removing slot 0 moves the hand to slot
        // 1. The hand moves even if the other slot is empty. In that case GetCurrentGun falls back
        // to the now-null Slot0, and the player's CurrGun becomes null.
        if (slot == 0)
        {
            if (Slot0 != null)
            {
                // The gun is stopped before its reference is dropped, so its looped sound ends and
                // its stop event is raised.
                Slot0.StopFire();
            }
                
            Slot0 = null;
            Slot0Item = null;
            if (_useSlot == 0)
            {
                _useSlot = 1;
            }
        }
        else if (slot == 1)
        {
            if (Slot1 != null)
            {
                Slot1.StopFire();
            }

            Slot1 = null;
            Slot1Item = null;
            if (_useSlot == 1)
            {
                _useSlot = 0;
            }
        }
        // Refreshing CurrGun through GetCurrentGun also updates AimRedLine for the new gun.
        GamePlayCtrl.Instance.Player.CurrGun = this.GetCurrentGun();
    }

    /// <summary>
    /// 卸下指定武器
    /// </summary>
    public void TakeOffGun(WeaponItem wi)
    {
        // Slot0Item is matched first. An item in neither slot is ignored.
        if (Slot0Item == wi)
        {
            this.TakeOffGun(0);
        }
        else if (Slot1Item == wi)
        {
            this.TakeOffGun(1);
        }
    }

    /// <summary>
    /// 获取指定槽位的武器
    /// </summary>
    public int FindGunSlotByItem(WeaponItem wi)
    {
        if (Slot0Item == wi)
        {
            return 0;
        }
        if (Slot1Item == wi)
        {
            return 1;
        }
        return -1;
    }

    public void AddAttUpPercent(float upPercent)
    {
        // Bonuses add up: two calls with 0.1 give 0.2, which Gun.GetAtt multiplies by base Att.
        _gunAttUpPercent += upPercent;
    }

    public float GetAttUpPercent()
    {
        return _gunAttUpPercent;
    }
}
