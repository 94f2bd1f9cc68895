/*
 * Updates the fire button's icon and upgrade label from the player's current weapon whenever
 * RefreshButton is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FireButton : MonoBehaviour
{
    public Image ImgIcon;
    public Text TxtUpgradeLv;

    public void RefreshButton()
    {
        WeaponItem item = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetCurrentWeaponItem();
        if (item != null)
        {
            ImgIcon.sprite = Resources.Load<Sprite>(item.GetIconPath());
        }

        // Shows the level as "+N", e.g. "+2" for UpgradeLevel 2. With no weapon, or at level 0,
        // the label is cleared.
        if(item != null && item.GetGun().UpgradeLevel > 0)
        {
            TxtUpgradeLv.text = "+" + item.GetGun().UpgradeLevel;
        }
        else
        {
            Debug.Log("TxtUpgradeLv " + TxtUpgradeLv);
            if(TxtUpgradeLv == null)
            {
                Debug.Log("What the fuck!!! ");
            }
            TxtUpgradeLv.text = string.Empty;            
        }
    }
}
