using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks which held gun to drop so a new one can take its slot.
/// </summary>
public class UIPanelChooseItemGunSwitch : UIPanel
{
	public Transform NewItemParent;

	public UIItem NewItem;

	public UITabCtrl TabCtrl;

	public bool IsUseForEndless;

	public GameObject CancelBtn;

	public bool HideCancelBtn;

	public void Awake()
	{
		this.TabCtrl.OnSelectedDoOut = new UnityEngine.Events.UnityAction(this.ConfirmChooseAndSwitch);
	}

	public void RefreshSwitchThings(Item toSwitch)
	{
		base.gameObject.SetActive(true);
		if (this.NewItem != null)
		{
			// Destroyed immediately so the old preview is gone before the new one is created this
			// frame.
			UnityEngine.Object.DestroyImmediate(this.NewItem.gameObject);
		}
		this.NewItem = Resources.Load<UIItem>("Prefabs/UI/UIItem");
		this.NewItem = UnityEngine.Object.Instantiate<UIItem>(this.NewItem);
		this.NewItem.transform.SetParent(this.NewItemParent);
		this.NewItem.transform.localScale = Vector3.one;
		this.NewItem.theItem = toSwitch;
		this.NewItem.NeedShowName = true;
		this.TabCtrl.DestroyAllHeads();
		Item slot0Item = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item;
		Item slot1Item = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item;
		UIItem uiitem = Resources.Load<UIItem>("Prefabs/UI/UIItem");
		uiitem = UnityEngine.Object.Instantiate<UIItem>(uiitem);
		uiitem.transform.SetParent(this.TabCtrl.HeadItemParent);
		uiitem.transform.localScale = Vector3.one;
		uiitem.theItem = slot0Item;
		// Copies each slot's live upgrade level onto its item so the heads show the current level.
		WeaponItem weaponItem = (WeaponItem)uiitem.theItem;
		weaponItem.SetUpgradeLv(MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0.UpgradeLevel);
		uiitem.NeedShowName = true;
		UIItem uiitem2 = Resources.Load<UIItem>("Prefabs/UI/UIItem");
		uiitem2 = UnityEngine.Object.Instantiate<UIItem>(uiitem2);
		uiitem2.transform.SetParent(this.TabCtrl.HeadItemParent);
		uiitem2.transform.localScale = Vector3.one;
		uiitem2.theItem = slot1Item;
		WeaponItem weaponItem2 = (WeaponItem)uiitem2.theItem;
		weaponItem2.SetUpgradeLv(MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1.UpgradeLevel);
		uiitem2.NeedShowName = true;
		this.TabCtrl.ReloadAllHeads();
		if (this.CancelBtn != null)
		{
			// Cancel is shown by default; HideCancelBtn hides it for this one opening and is
			// reset.
			this.CancelBtn.SetActive(true);
		}
		if (this.HideCancelBtn)
		{
			this.HideCancelBtn = false;
			if (this.CancelBtn != null)
			{
				this.CancelBtn.SetActive(false);
			}
		}
	}

	public void ConfirmChooseAndSwitch()
	{
		UIItem uiitem = (UIItem)this.TabCtrl.CurrentSelected;
		// Drops the chosen gun first so the confirm that follows finds a free slot.
		MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.TakeOffGun((WeaponItem)uiitem.theItem);
		// Returns to the endless panel or the standard choose panel, whichever opened this one.
		if (this.IsUseForEndless)
		{
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete.DoConfirmUseCurrentItem();
		}
		else
		{
			MonoSingleton<UICanvas>.Instance.PanelChooseItem.DoConfirmUseCurrentItem();
		}
		this.ClosePanel();
	}
}
