/*
 * Runs the screen between endless levels. On enable it halts firing, hides the gameplay HUD, picks
 * the reward buttons by sub-mode and character, and fills in score and restore text. Item lists
 * come from the endless mode and become heads in TabCtrl. Confirming a weapon or skill while its
 * slots are full goes through a switch sub-panel, which calls back DoConfirmUseCurrentItem; other
 * items are used at once. Most paths invoke OnConfirmAction and close. Disabling brings the HUD
 * back and sets the time scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPanelEndlessLevelComplete : UIPanel
{
	/// <summary>
	/// Run when a choice completes, before the panel hides: by the item-use (unless kept open), HP
	/// restore, gun upgrade, overheat and give-up paths.
	/// </summary>
	public UnityEngine.Events.UnityAction OnConfirmAction;

	public UIItemChooseTabCtrl TabCtrl;

	public UIPanelChooseItemGunSwitch PanelChooseItemGunSwitch;

	public UIPanelChooseItemSkillSwitch PanelChooseItemSkillSwitch;

	public UIPanelChooseItemGunUpgrade PanelChooseItemGunUpgrade;

	public GameObject CategorySelectArea;

	public GameObject ItemSelectArea;

	public GameObject BtnGuns;

	public GameObject BtnSkills;

	public GameObject BtnAbilities;

	public GameObject BtnGunUpgrade;

	public GameObject BtnRestoreHP;

	public GameObject BtnGamble;

	public GameObject BtnOverheat;

	public GridLayoutGroup CommBtnLayoutGrp;

	public CardsCtrl CardCtrl;

	public ScoreWheelArea ScoreArea;

	public UIBackpack Backpack;

	public Text RestoreHPTxt;

	public Text ScoreBase;

	public Text ScoreBonus;

	public Text ScoreNoDamageCombo;

	public Text ScoreTotal;

	/// <summary>
	/// A one-shot flag. When it is true, the next DoConfirmUseCurrentItem refreshes the backpack
	/// and leaves the panel open instead of closing, and that call then clears the flag. CIGun sets
	/// it for its forced gun.
	/// </summary>
	public bool _doNotCloseNextComfirm;

	/// <summary>
	/// Holds an item passed to ConfirmUseSetItem. DoConfirmUseCurrentItem uses it only when no head
	/// is selected, and ConfirmUseCurrentItem clears it.
	/// </summary>
	private Item _tmpUseItem;

	protected virtual void Awake()
	{
		// Falls back to a component on the same object when the field is not assigned.
		if (this.TabCtrl == null)
		{
			this.TabCtrl = GetComponent<UIItemChooseTabCtrl>();
		}
		this.TabCtrl.OnSelectedAgainDo = this.ConfirmUseCurrentItem;
		// Sub-panels start closed and are shown through their RefreshSwitchThings calls.
		this.PanelChooseItemGunSwitch.ClosePanel();
		this.PanelChooseItemSkillSwitch.ClosePanel();
		this.PanelChooseItemGunUpgrade.ClosePanel();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		this.CardCtrl.CheckAndShowCards();
		this.ScoreArea.CloseMe();
		// Firing stops and the gameplay HUD closes while choosing; OnDisable reopens and refreshes
		// the HUD.
		MonoSingleton<GamePlayCtrl>.Instance.Player.StopFire();
		MonoSingleton<UICanvas>.Instance.PanelGamePlay.ClosePanel();
		// The flash-white camera filter, if present, is switched off for the duration of the menu.
		CameraFilterPack_Drawing_Manga_FlashWhite flashWhite = Camera.main.gameObject.GetComponent<CameraFilterPack_Drawing_Manga_FlashWhite>();
		if (flashWhite != null)
		{
			flashWhite.enabled = false;
		}
		this.Backpack.gameObject.SetActive(true);
		this.Backpack.RefreshBackpack();
		// Cell height and top padding are reset on each enable, because the Gambler branch sets
		// the padding to 100 and that must not carry over to the next character.
		this.CommBtnLayoutGrp.cellSize = new Vector2(this.CommBtnLayoutGrp.cellSize.x, 110f);
		this.CommBtnLayoutGrp.padding.top = 0;
		// In Arcade, the Gambler gets only the gamble button in place of guns, skills and
		// abilities. All characters get gun upgrade and HP restore, with overheat off. Outside
		// Arcade the buttons keep their earlier states.
		if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.SubMode == EndlessLevelModeCtrl.ESubMode.Arcade)
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Gambler)
			{
				this.BtnGuns.SetActive(false);
				this.BtnSkills.SetActive(false);
				this.BtnAbilities.SetActive(false);
				this.BtnGamble.SetActive(true);
				this.CommBtnLayoutGrp.padding.top = 100;
			}
			else
			{
				this.BtnGuns.SetActive(true);
				this.BtnSkills.SetActive(true);
				this.BtnAbilities.SetActive(true);
				this.BtnGamble.SetActive(false);
			}
			this.BtnGunUpgrade.SetActive(true);
			this.BtnRestoreHP.SetActive(true);
			this.BtnOverheat.SetActive(false);
			if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Hacker)
			{
				// The Hacker has a 10-in-100 chance: when the roll is below 10, overheat replaces
				// every other reward button.
				int percent = 10;
				if (RandomUtil.RandomIdx(100, false) < percent)
				{
					this.BtnOverheat.SetActive(true);
					this.BtnGunUpgrade.SetActive(false);
					this.BtnSkills.SetActive(false);
					this.BtnAbilities.SetActive(false);
					this.BtnGamble.SetActive(false);
					this.BtnRestoreHP.SetActive(false);
					this.BtnGuns.SetActive(false);
				}
			}
		}
		// Shows, for example, "(2/3)" from GetCanRestoreCnt over RestoreCanUseCnt.
		this.RestoreHPTxt.text = JsonLocalization.GetLanText("panel_resume_hp") + " (" + MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetCanRestoreCnt() + "/" + MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RestoreCanUseCnt + ")";
		// The restore button is disabled at full HP and otherwise follows CanUseRestoreHP; a
		// missing Button component leaves it as it was.
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP == MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP)
		{
			Button restoreButton = this.BtnRestoreHP.GetComponent<Button>();
			if (restoreButton != null)
			{
				restoreButton.interactable = false;
			}
		}
		else
		{
			Button restoreButton = this.BtnRestoreHP.GetComponent<Button>();
			if (restoreButton != null)
			{
				if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.CanUseRestoreHP())
				{
					restoreButton.interactable = true;
				}
				else
				{
					restoreButton.interactable = false;
				}
			}
		}
		this.RefreshScore();
	}

	public void RefreshScore()
	{
		// The per-level parts are shown with a leading "+", while the total is the whole runtime
		// score with no sign.
		this.ScoreBase.text = "+" + MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.BaseScoreThisLevel;
		this.ScoreBonus.text = "+" + MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.BonusScoreThisLevel;
		this.ScoreNoDamageCombo.text = "+" + MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NoDamageComboScoreThisLevel;
		this.ScoreTotal.text = string.Empty + MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.ScoreGotInRuntime;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		MonoSingleton<UICanvas>.Instance.PanelGamePlay.OpenPanel();
		MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshPanel();
		// Every close sets the time scale: 1.4 while the TimeFaster flag is set, otherwise 1.
		if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.TimeFaster)
		{
			Time.timeScale = 1.4f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}

	public void OpenAdapt()
	{
		// Shows the category buttons and hides the item list; RefreshByItems does the reverse.
		gameObject.SetActive(true);
		this.CategorySelectArea.SetActive(true);
		this.ItemSelectArea.SetActive(false);
	}

	public void RefreshByItems(Item[] items)
	{
		gameObject.SetActive(true);
		this.CategorySelectArea.SetActive(false);
		this.ItemSelectArea.SetActive(true);
		// Old description and heads are cleared, then one head per item is created from the UIItem
		// prefab in array order and reloaded once at the end; an empty array leaves the list
		// empty.
		this.TabCtrl.CleanDesc();
		this.TabCtrl.DestroyAllHeads();
		for (int i = 0; i < items.Length; i++)
		{
			UIItem head = Resources.Load<UIItem>("Prefabs/UI/UIItem");
			head = UnityEngine.Object.Instantiate<UIItem>(head);
			head.transform.SetParent(this.TabCtrl.HeadItemParent);
			head.theItem = items[i];
			head.transform.localScale = Vector3.one;
		}
		this.TabCtrl.ReloadAllHeads();
	}

	public void ShowGunItems()
	{
		// Asks for two gun items; the backpack stays hidden while a list is showing. The skill and
		// ability buttons follow the same pattern.
		Item[] gunCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetGunCategoryItems(2);
		this.RefreshByItems(gunCategoryItems);
		this.Backpack.gameObject.SetActive(false);
	}

	public void ShowSkillItems()
	{
		Item[] skillCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetSkillCategoryItems(2);
		this.RefreshByItems(skillCategoryItems);
		this.Backpack.gameObject.SetActive(false);
	}

	public void ShowAbilityItems()
	{
		Item[] abilityCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetAbilityCategoryItems(2);
		// A null ability list shows a localized alert for 2.2 seconds and leaves the screen
		// unchanged.
		if (abilityCategoryItems == null)
		{
			MonoSingleton<UICanvas>.Instance.TipAlert.ShowAlertInfo(JsonLocalization.GetLanText("alert_not_enough_ability"), 2.2f);
			return;
		}
		this.RefreshByItems(abilityCategoryItems);
		this.Backpack.gameObject.SetActive(false);
	}

	public void ShowGamble()
	{
		// The gun, skill and ability lists, each requested with count 3, are pooled, with a null
		// ability list skipped. Three entries are then drawn without replacement, since each pick
		// is removed. For example, a pool of 6 shrinks to 5, then to 4.
		Item[] gunCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetGunCategoryItems(3);
		Item[] skillCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetSkillCategoryItems(3);
		Item[] abilityCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetAbilityCategoryItems(3);
		Item[] picked = new Item[3];
		List<Item> pool = new List<Item>();
		for (int i = 0; i < gunCategoryItems.Length; i++)
		{
			pool.Add(gunCategoryItems[i]);
		}
		for (int j = 0; j < skillCategoryItems.Length; j++)
		{
			pool.Add(skillCategoryItems[j]);
		}
		if (abilityCategoryItems != null)
		{
			for (int k = 0; k < abilityCategoryItems.Length; k++)
			{
				pool.Add(abilityCategoryItems[k]);
			}
		}
		for (int l = 0; l < 3; l++)
		{
			int index = RandomUtil.RandomIdx(pool.Count, false);
			picked[l] = pool[index];
			pool.RemoveAt(index);
		}
		this.RefreshByItems(picked);
		this.Backpack.gameObject.SetActive(false);
	}

	public void ConfirmUseCurrentItem()
	{
		// Drops any item left from ConfirmUseSetItem, so that only the selected head is used.
		this._tmpUseItem = null;
		UIItem currentSelected = (UIItem)this.TabCtrl.CurrentSelected;
		// With no head selected, nothing happens.
		if (currentSelected == null)
		{
			return;
		}
		// A weapon or skill goes to its switch panel when GetFreeSlotIdx returns -1. The gun
		// switch panel takes off the chosen gun and then calls DoConfirmUseCurrentItem. Any other
		// item type is used at once.
		if (typeof(WeaponItem).IsInstanceOfType(currentSelected.theItem))
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() == -1)
			{
				this.PanelChooseItemGunSwitch.RefreshSwitchThings(currentSelected.theItem);
			}
			else
			{
				this.DoConfirmUseCurrentItem();
			}
		}
		else if (typeof(SkillItem).IsInstanceOfType(currentSelected.theItem))
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GetFreeSlotIdx() == -1)
			{
				this.PanelChooseItemSkillSwitch.RefreshSwitchThings(currentSelected.theItem);
			}
			else
			{
				this.DoConfirmUseCurrentItem();
			}
		}
		else
		{
			this.DoConfirmUseCurrentItem();
		}
	}

	public void ConfirmUseSetItem(Item item)
	{
		// Clearing the selection makes DoConfirmUseCurrentItem fall through to _tmpUseItem; the
		// type branching matches ConfirmUseCurrentItem.
		this.TabCtrl.CurrentSelected = null;
		this._tmpUseItem = item;
		if (typeof(WeaponItem).IsInstanceOfType(item))
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() == -1)
			{
				this.PanelChooseItemGunSwitch.RefreshSwitchThings(item);
			}
			else
			{
				this.DoConfirmUseCurrentItem();
			}
		}
		else if (typeof(SkillItem).IsInstanceOfType(item))
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GetFreeSlotIdx() == -1)
			{
				this.PanelChooseItemSkillSwitch.RefreshSwitchThings(item);
			}
			else
			{
				this.DoConfirmUseCurrentItem();
			}
		}
		else
		{
			this.DoConfirmUseCurrentItem();
		}
	}

	public void DoConfirmUseCurrentItem()
	{
		// A selected head takes priority over _tmpUseItem. If neither is set, no effect runs, but
		// the panel still closes or refreshes.
		UIItem selected = (UIItem)this.TabCtrl.CurrentSelected;
		if (this.TabCtrl.CurrentSelected != null)
		{
			selected.theItem.RunEffect();
		}
		else if (this._tmpUseItem != null)
		{
			this._tmpUseItem.RunEffect();
		}
		if (!this._doNotCloseNextComfirm)
		{
			if (this.OnConfirmAction != null)
			{
				this.OnConfirmAction.Invoke();
			}
			gameObject.SetActive(false);
		}
		else
		{
			this.Backpack.RefreshBackpack();
		}
		// The keep-open flag is consumed by this one confirm, whichever branch ran.
		this._doNotCloseNextComfirm = false;
	}

	public void RestorePlayerHP()
	{
		// Spends a restore use and refills HP, then invokes the callback and counts the restore in
		// the runtime statistics.
		MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.UseRestoreHP();
		MonoSingleton<GamePlayCtrl>.Instance.Player.RestoreHPFull();
		if (this.OnConfirmAction != null)
		{
			this.OnConfirmAction.Invoke();
		}
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.UseHPRestoreCnt, 1);
		// The Soldier, the plain character, also gets a free ability: the first offered, or the second when the
		// first is the milk ability.
		if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Soldier)
		{
			// This runs after OnConfirmAction has already been invoked and before the panel
			// closes.
			Item[] abilityCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetAbilityCategoryItems(2);
			if (abilityCategoryItems != null && abilityCategoryItems.Length > 0)
			{
				if (typeof(AIMilkLv1).IsInstanceOfType(abilityCategoryItems[0]))
				{
					abilityCategoryItems[1].RunEffect();
				}
				else
				{
					abilityCategoryItems[0].RunEffect();
				}
			}
		}
		this.ClosePanel();
	}

	public void ConfirmUseGunUpgrade()
	{
		// When no gun slot is free, the upgrade sub-panel is opened instead. Otherwise the current
		// gun is upgraded and the confirm finishes immediately.
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() == -1)
		{
			this.PanelChooseItemGunUpgrade.RefreshSwitchThings();
		}
		else
		{
			MonoSingleton<GamePlayCtrl>.Instance.Player.CurrGun.SetUpgradeLevelUp();
			this.DoConfirmUseGunUpgrade();
		}
	}

	/// <summary>
	/// Shared end of a gun upgrade: callback, upgrade counter, close.
	/// </summary>
	public void DoConfirmUseGunUpgrade()
	{
		if (this.OnConfirmAction != null)
		{
			this.OnConfirmAction.Invoke();
		}
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.UseGunUpgradeCnt, 1);
		this.ClosePanel();
	}

	public void Overheat()
	{
		// Overheat and GiveUp apply nothing themselves; they only invoke the callback and close.
		if (this.OnConfirmAction != null)
		{
			this.OnConfirmAction.Invoke();
		}
		this.ClosePanel();
	}

	public void GiveUp()
	{
		if (this.OnConfirmAction != null)
		{
			this.OnConfirmAction.Invoke();
		}
		this.ClosePanel();
	}
}
