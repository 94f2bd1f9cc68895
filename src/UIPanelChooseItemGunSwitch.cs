/*
 * Shown when a weapon is being taken while the gun package has no free slot. It displays the
 * incoming item next to the two equipped guns as selectable heads. Confirming a head takes that
 * gun off, then finishes the pending use on the endless level-complete panel or on the regular
 * choose-item panel, depending on IsUseForEndless, and closes. The HideCancelBtn request from a
 * caller applies to the next refresh only.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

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
		this.TabCtrl.OnSelectedDoOut = this.ConfirmChooseAndSwitch;
	}

	public void RefreshSwitchThings(Item toSwitch)
	{
		gameObject.SetActive(true);
		// The previous preview is destroyed immediately, so that reopening does not stack several
		// previews under NewItemParent.
		if (this.NewItem != null)
		{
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
		UIItem slot0Head = Resources.Load<UIItem>("Prefabs/UI/UIItem");
		slot0Head = UnityEngine.Object.Instantiate<UIItem>(slot0Head);
		slot0Head.transform.SetParent(this.TabCtrl.HeadItemParent);
		slot0Head.transform.localScale = Vector3.one;
		slot0Head.theItem = slot0Item;
		// Each head's item is cast to WeaponItem so that the matching slot's upgrade level can be
		// copied onto it for display; slot 0 and slot 1 are built the same way.
		WeaponItem slot0Gun = (WeaponItem)slot0Head.theItem;
		slot0Gun.SetUpgradeLv(MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0.UpgradeLevel);
		slot0Head.NeedShowName = true;
		UIItem slot1Head = Resources.Load<UIItem>("Prefabs/UI/UIItem");
		slot1Head = UnityEngine.Object.Instantiate<UIItem>(slot1Head);
		slot1Head.transform.SetParent(this.TabCtrl.HeadItemParent);
		slot1Head.transform.localScale = Vector3.one;
		slot1Head.theItem = slot1Item;
		WeaponItem slot1Gun = (WeaponItem)slot1Head.theItem;
		slot1Gun.SetUpgradeLv(MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1.UpgradeLevel);
		slot1Head.NeedShowName = true;
		this.TabCtrl.ReloadAllHeads();
		// The cancel button is shown again on every refresh. HideCancelBtn then hides it for this
		// opening only, because the flag is cleared here; CIGun sets it to force the pick.
		if (this.CancelBtn != null)
		{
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
		UIItem selected = (UIItem)this.TabCtrl.CurrentSelected;
		// The chosen gun is taken off before the use step runs, so that the owning panel's
		// DoConfirmUseCurrentItem runs with a gun slot freed.
		MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.TakeOffGun((WeaponItem)selected.theItem);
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
