/*
 * Item that equips the gun from GetGun into a free gun slot, first passing its stored upgrade
 * level to the gun when that level is above 0.
 */
using UnityEngine;

public class WeaponItem : Item
{
    /// <summary>
    /// Defaults to 0, which leaves the gun's own level unchanged.
    /// </summary>
    private int _upgradeLv = 0;

    public WeaponItem() {
    }

    public void SetUpgradeLv(int uplv) {
        _upgradeLv = uplv;
    }

    public int GetUpgradeLv() {
        return _upgradeLv;
    }

    public virtual Gun GetGun() {
        return null;
    }


    public override void RunEffect() {
        Gun gun = GetGun();
        if (gun == null)
        {
            Debug.LogError("can not find weapon item to use");
            return;
        }
        if (GetUpgradeLv() > 0)
        {
            gun.SetUpgradeLevel(GetUpgradeLv());
        }

        int freeSlotIdx = GamePlayCtrl.Instance.Player.GunPackage.GetFreeSlotIdx() ;
        // -1 means there is no free slot, and the item is not placed.
        if (freeSlotIdx > -1)
        {
            GamePlayCtrl.Instance.Player.GunPackage.UseWeaponItem(freeSlotIdx, this);
        }
        else
        {
            //no free slot
        }
    }
}
