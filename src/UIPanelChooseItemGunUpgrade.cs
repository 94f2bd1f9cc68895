using System;

#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;
#endif

public class UIPanelChooseItemGunUpgrade : UIPanel
{
	public Transform NewItemParent;
	public UITabCtrl TabCtrl;
	public bool IsUseForEndless;
	
	public void Awake () {
		TabCtrl.OnSelectedDoOut = ConfirmChooseAndUpgrade;
	}

	public void RefreshSwitchThings(){
		gameObject.SetActive (true);
		TabCtrl.DestroyAllHeads ();

		Item gun0 = GamePlayCtrl.Instance.Player.GunPackage.Slot0Item;
		Item gun1 = GamePlayCtrl.Instance.Player.GunPackage.Slot1Item;

		UIItem newItem0 = Resources.Load <UIItem> ("Prefabs/UI/UIItem");
		newItem0 = UnityEngine.Object.Instantiate (newItem0);
		newItem0.transform.SetParent (TabCtrl.HeadItemParent);
		newItem0.transform.localScale = Vector3.one;
		newItem0.theItem = gun0;
		WeaponItem wi0 = (WeaponItem)newItem0.theItem;
		wi0.SetUpgradeLv (GamePlayCtrl.Instance.Player.GunPackage.Slot0.UpgradeLevel);
		newItem0.NeedShowName = true;

        UIItem newItem1 = Resources.Load <UIItem> ("Prefabs/UI/UIItem");
		newItem1 = UnityEngine.Object.Instantiate (newItem1);
		newItem1.transform.SetParent (TabCtrl.HeadItemParent);
		newItem1.transform.localScale = Vector3.one;
		newItem1.theItem = gun1;
		WeaponItem wi1 = (WeaponItem)newItem1.theItem;
		wi1.SetUpgradeLv (GamePlayCtrl.Instance.Player.GunPackage.Slot1.UpgradeLevel);
		newItem1.NeedShowName = true;

		TabCtrl.ReloadAllHeads ();
	}
	
    public void ConfirmChooseAndUpgrade()
    {
        UIItem confirmUiItem = (UIItem)TabCtrl.CurrentSelected;

		int slot = GamePlayCtrl.Instance.Player.GunPackage.FindGunSlotByItem ((WeaponItem)confirmUiItem.theItem);
		
		if (slot == 0) {
			GamePlayCtrl.Instance.Player.GunPackage.Slot0.SetUpgradeLevelUp();
		} else if (slot == 1) {
			GamePlayCtrl.Instance.Player.GunPackage.Slot1.SetUpgradeLevelUp();
		}

		if (IsUseForEndless) {
			UICanvas.Instance.PanelEndlessLevelComplete.DoConfirmUseGunUpgrade ();
		} else {
			UICanvas.Instance.PanelChooseItem.DoConfirmUseGunUpgrade ();
		}

        ClosePanel();
    }
}
