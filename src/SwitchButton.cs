/*
 * Shows the weapon swap button. It is disabled and bare while the gun package reports a free slot.
 * Otherwise it is enabled and shows the icon and upgrade level of the weapon a switch would bring
 * in. DisableButton and EnableButton change only interactability and the icon tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchButton : MonoBehaviour {

    public Button TheButton;
    public Text TxtButtonName;
    public Image ImgIcon;
    public Text TxtUpgradeLv;

	public void Awake () {
        // Falls back to a Button on the same object when none is assigned in the inspector.
        if(TheButton == null)
        {
            TheButton = GetComponent<Button>();
        }

	}

    public void RefreshButton()
    {
        int freeSlot = GamePlayCtrl.Instance.Player.GunPackage.GetFreeSlotIdx();
        // Only a result of -1 enables the button. Any other index disables it and hides the icon
        // and texts.
        if( freeSlot != -1)
        {
            TheButton.interactable = false;
            ImgIcon.gameObject.SetActive( false );
            if (TxtButtonName != null)
            {
                TxtButtonName.gameObject.SetActive(false);
            }
            TxtUpgradeLv.gameObject.SetActive(false);
        }
        else
        {
            TheButton.interactable = true;
            ImgIcon.gameObject.SetActive(true);
            if (TxtButtonName != null)
            {
                TxtButtonName.gameObject.SetActive(true);
            }
            TxtUpgradeLv.gameObject.SetActive(true);

            WeaponItem item = GamePlayCtrl.Instance.Player.GunPackage.GetCanSwitchWeaponItem();
            if(item != null)
            {
                ImgIcon.sprite = Resources.Load<Sprite>(item.GetIconPath());
            }

            // The upgrade level shows as "+N" only above 0: level 2 shows +2, and level 0 clears
            // the text.
            if(item.GetGun().UpgradeLevel > 0)
            {
                TxtUpgradeLv.text = "+" + item.GetGun().UpgradeLevel;
            }
            else
            {
                TxtUpgradeLv.text = string.Empty;
            }
        }
    }

    public void DisableButton()
    {
        TheButton.interactable = false;
        // Grey tint at 30% brightness. EnableButton restores the light blue tint.
        ImgIcon.color = new Color(0.3f, 0.3f, 0.3f, 1.0f);
    }

    public void EnableButton()
    {
        TheButton.interactable = true;
        ImgIcon.color = new Color(0.7686f, 0.8274f, 0.996f);
    }
}
