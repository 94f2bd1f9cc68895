using UnityEngine;

/// <summary>
/// Asks which equipped skill to drop so a new one can take its slot.
/// </summary>
public class UIPanelChooseItemSkillSwitch : UIPanel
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
		if (this.NewItem != null)
		{
			UnityEngine.Object.DestroyImmediate(this.NewItem.gameObject);
		}
		this.NewItem = this.CreateUIItem(toSwitch, this.NewItemParent);
		this.TabCtrl.DestroyAllHeads();
		// The heads hold the slot items themselves, so TakeOffSkill finds them by reference.
		this.CreateUIItem(MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item, this.TabCtrl.HeadItemParent);
		this.CreateUIItem(MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item, this.TabCtrl.HeadItemParent);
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

	private UIItem CreateUIItem(Item item, Transform parent)
	{
		UIItem head = Resources.Load<UIItem>("Prefabs/UI/UIItem");
		head = UnityEngine.Object.Instantiate<UIItem>(head);
		head.transform.SetParent(parent);
		head.transform.localScale = Vector3.one;
		head.theItem = item;
		head.NeedShowName = true;
		return head;
	}

	public void ConfirmChooseAndSwitch()
	{
		UIItem selected = (UIItem)this.TabCtrl.CurrentSelected;
		// Takes the chosen skill off first so the confirm that follows finds a free slot.
		MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.TakeOffSkill((SkillItem)selected.theItem);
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
