/*
 * Runs the choice panel shown between levels. When it is enabled it stops the player firing and
 * hides the gameplay panel. It then picks which action buttons to show from the difficulty, the
 * level, the character, boss access, the MilkLv1 ability state and a random roll. The category
 * buttons call ShowGunItems, ShowSkillItems, ShowAbilityItems or ShowGamble, and each of these
 * passes an item array to RefreshByItems, which rebuilds TabCtrl's heads. Selecting a head that is
 * already selected calls ConfirmUseCurrentItem. That either hands the item to a switch sub-panel
 * when the slots are full, or runs the item and closes the panel, and OnDisable then reopens the
 * gameplay panel. EnterBossRoom and FaceHugeWave keep the panel open and only reset the buttons,
 * so the player still picks an item afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class UIPanelChooseItem : UIPanel
{
	/// <summary>
	/// Invoked before the panel closes by every path that ends the choice: item confirm, escape,
	/// give up, overheat, HP restore and gun upgrade. EnterBossRoom and FaceHugeWave do not invoke
	/// it. It may be null, so every call site checks it first.
	/// </summary>
	public UnityAction OnItemConfirmAction;

	public UIItemChooseTabCtrl TabCtrl;
	public UIPanelChooseItemGunSwitch PanelChooseItemGunSwitch;
	public UIPanelChooseItemSkillSwitch PanelChooseItemSkillSwitch;
	public UIPanelChooseItemGunUpgrade PanelChooseItemGunUpgrade;
	public GameObject CategorySelectArea;
	public GameObject ItemSelectArea;
	public UIBackpack Backpack;
	public GameObject NormalTip;
	public GameObject BossTip;
	public GameObject BtnGuns;
	public GameObject BtnSkills;
	public GameObject BtnAbilities;
	public GameObject BtnRestoreHP;
	public Text RestoreHPTxt;
	public GameObject BtnGamble;
	public GameObject BtnBoss;
	public GameObject BtnEscape;
	public GameObject BtnHugeWave;
	public GameObject BtnGunUpgrade;
	public GameObject BtnOverheat;
	public GameObject GunBtnNormalArea;
	public GameObject GunBtnUpgradedArea;
	/// <summary>
	/// Grid for the action buttons. OnEnable resets its cell height to 145 and its top padding to 0
	/// each time, then adjusts both to suit the buttons that end up visible.
	/// </summary>
	public GridLayoutGroup CommBtnLayoutGrp;

	protected virtual void Awake()
	{
		if (TabCtrl == null)
		{
			TabCtrl = GetComponent<UIItemChooseTabCtrl>();
		}
		// A second select on the same head counts as a confirm, which is the only route into
		// ConfirmUseCurrentItem shown here.
		TabCtrl.OnSelectedAgainDo = ConfirmUseCurrentItem;

		// The sub-panels start closed and are reached only through the full-slot branches of
		// ConfirmUseCurrentItem and ConfirmUseGunUpgrade.
		PanelChooseItemGunSwitch.ClosePanel();
		PanelChooseItemSkillSwitch.ClosePanel();
		PanelChooseItemGunUpgrade.ClosePanel();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Firing is stopped while the menu is up. The gameplay panel hidden on the next line is
		// reopened by OnDisable.
		MonoSingleton<GamePlayCtrl>.Instance.Player.StopFire();
		MonoSingleton<UICanvas>.Instance.PanelGamePlay.ClosePanel();
		// The camera's flash-white filter is turned off if that component exists on the main
		// camera; the panel does not turn it back on.
		CameraFilterPack_Drawing_Manga_FlashWhite flashWhite = Camera.main.gameObject.GetComponent<CameraFilterPack_Drawing_Manga_FlashWhite>();
		if (flashWhite != null)
		{
			flashWhite.enabled = false;
		}
		Backpack.gameObject.SetActive(true);
		Backpack.RefreshBackpack();

		// The tips and the grid layout are reset to their defaults on every enable, because the
		// branches below only change values away from these.
		NormalTip.SetActive(true);
		BossTip.SetActive(false);
		CommBtnLayoutGrp.cellSize = new Vector2(CommBtnLayoutGrp.cellSize.x, 145f);
		CommBtnLayoutGrp.padding.top = 0;
		// The upgraded gun area replaces the normal one only on Hard from level 6. For example,
		// Hard level 5 and any non-Hard level show the normal area.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber >= 6)
			{
				GunBtnNormalArea.SetActive(false);
				GunBtnUpgradedArea.SetActive(true);
			}
			else
			{
				GunBtnNormalArea.SetActive(true);
				GunBtnUpgradedArea.SetActive(false);
			}
		}
		else
		{
			GunBtnNormalArea.SetActive(true);
			GunBtnUpgradedArea.SetActive(false);
		}
		// With the boss room open, only the boss button stays, plus the huge-wave button when
		// CanFaceHugeWave allows it. The boss tip replaces the normal tip.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.CanEnterBossRoom())
		{
			BtnOverheat.SetActive(false);
			BtnGuns.SetActive(false);
			BtnSkills.SetActive(false);
			BtnAbilities.SetActive(false);
			BtnGamble.SetActive(false);
			BtnGunUpgrade.SetActive(false);
			BtnRestoreHP.SetActive(false);
			BtnBoss.SetActive(true);
			BtnEscape.SetActive(false);
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.CanFaceHugeWave())
			{
				BtnHugeWave.SetActive(true);
			}
			NormalTip.SetActive(false);
			BossTip.SetActive(true);
		}
		else
		{
			// The Gambler gets the single gamble button in place of the three category buttons,
			// and the grid gets 100 of top padding.
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Gambler)
			{
				BtnGuns.SetActive(false);
				BtnSkills.SetActive(false);
				BtnAbilities.SetActive(false);
				BtnGamble.SetActive(true);
				CommBtnLayoutGrp.padding.top = 100;
			}
			else
			{
				BtnGuns.SetActive(true);
				BtnSkills.SetActive(true);
				BtnAbilities.SetActive(true);
				BtnGamble.SetActive(false);
			}
			BtnRestoreHP.SetActive(true);
			BtnOverheat.SetActive(false);
			BtnBoss.SetActive(false);
			BtnEscape.SetActive(false);
			// On Hard from level 4 the gun upgrade button is added and the cell height drops from
			// 145 to 130. For example, Hard level 3 gets no upgrade button.
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
			{
				if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber >= 4)
				{
					BtnGunUpgrade.SetActive(true);
					CommBtnLayoutGrp.cellSize = new Vector2(CommBtnLayoutGrp.cellSize.x, 130f);
				}
				else
				{
					BtnGunUpgrade.SetActive(false);
				}
			}
			else
			{
				BtnGunUpgrade.SetActive(false);
			}
			// While MilkLv1 is in use without a token award, only the guns button stays visible,
			// whatever the character set up above, Gambler included. The Hacker roll below is then
			// skipped.
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.IsUsing() && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.HasTokenAward())
			{
				BtnGunUpgrade.SetActive(false);
				BtnSkills.SetActive(false);
				BtnAbilities.SetActive(false);
				BtnGamble.SetActive(false);
				BtnRestoreHP.SetActive(false);
				BtnGuns.SetActive(true);
			}
			else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Hacker)
			{
				// The Hacker rolls RandomIdx(100) against 13, or 8 on Hard. A roll under that
				// limit hides every other button and leaves only the overheat button.
				int overheatChance = 13;
				if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
				{
					overheatChance = 8;
				}
				if (RandomUtil.RandomIdx(100, false) < overheatChance)
				{
					BtnOverheat.SetActive(true);
					BtnGunUpgrade.SetActive(false);
					BtnSkills.SetActive(false);
					BtnAbilities.SetActive(false);
					BtnGamble.SetActive(false);
					BtnRestoreHP.SetActive(false);
					BtnGuns.SetActive(false);
				}
			}
		}
		// The label reads the localized text followed by GetCanRestoreCnt and RestoreCanUseCnt;
		// with 2 and 3 it ends in " (2/3)".
		RestoreHPTxt.text = JsonLocalization.GetLanText("panel_resume_hp") + " (" + MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.GetCanRestoreCnt() + "/" + MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.RestoreCanUseCnt + ")";
		// At full HP the restore button stays visible but cannot be clicked. Otherwise
		// CanUseRestoreHP decides whether it can be clicked.
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP == MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP)
		{
			Button restoreButton = BtnRestoreHP.GetComponent<Button>();
			if (restoreButton != null)
			{
				restoreButton.interactable = false;
			}
		}
		else
		{
			Button restoreButton = BtnRestoreHP.GetComponent<Button>();
			if (restoreButton != null)
			{
				if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.CanUseRestoreHP())
				{
					restoreButton.interactable = true;
				}
				else
				{
					restoreButton.interactable = false;
				}
			}
		}
		// Tutorial levels 1, 2 and 3 each show the tutorial for the category whose items the
		// matching Show method replaces with a fixed pair.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.IsTutorial)
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber == 1)
			{
				MonoSingleton<UICanvas>.Instance.TutorialCtrl.ShowTutorial("ChooseGun", 0f);
			}
			else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber == 2)
			{
				MonoSingleton<UICanvas>.Instance.TutorialCtrl.ShowTutorial("ChooseSkill", 0f);
			}
			else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber == 3)
			{
				MonoSingleton<UICanvas>.Instance.TutorialCtrl.ShowTutorial("ChooseAbility", 0f);
			}
		}
	}

	/// <summary>
	/// Reverses OnEnable by reopening the gameplay panel, and refreshes it so it reflects whatever
	/// the choice changed.
	/// </summary>
	protected override void OnDisable()
	{
		base.OnDisable();
		MonoSingleton<UICanvas>.Instance.PanelGamePlay.OpenPanel();
		MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshPanel();
	}

	/// <summary>
	/// Shows the category buttons and hides the item list, which is the reverse of the view
	/// RefreshByItems sets up.
	/// </summary>
	public void OpenAsCategorySelect()
	{
		gameObject.SetActive(true);
		CategorySelectArea.SetActive(true);
		ItemSelectArea.SetActive(false);
	}

	public void ShowGunItems()
	{
		Item[] gunCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.GetGunCategoryItems();
		// Tutorial level 1 offers a fixed pair of guns in place of the level's gun items.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.IsTutorial && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber == 1)
		{
			gunCategoryItems = new Item[2];
			gunCategoryItems[0] = new WIMachineGun();
			gunCategoryItems[1] = new WIFlameGun();
		}
		RefreshByItems(gunCategoryItems);
		// The backpack is hidden while items are listed; OnEnable shows and refreshes it again.
		Backpack.gameObject.SetActive(false);
	}

	public void ShowSkillItems()
	{
		Item[] skillCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.GetSkillCategoryItems();
		// Tutorial level 2 offers a fixed pair of skills.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.IsTutorial && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber == 2)
		{
			skillCategoryItems = new Item[2];
			skillCategoryItems[0] = new SIFlashLight();
			skillCategoryItems[1] = new SICircularSaw();
		}
		RefreshByItems(skillCategoryItems);
		Backpack.gameObject.SetActive(false);
	}

	public void ShowAbilityItems()
	{
		Item[] abilityCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.GetAbilityCategoryItems();
		// Tutorial level 3 offers a fixed pair of abilities.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.IsTutorial && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber == 3)
		{
			abilityCategoryItems = new Item[2];
			abilityCategoryItems[0] = new AIMaxHPLv1();
			abilityCategoryItems[1] = new AIVisionLv1();
		}
		RefreshByItems(abilityCategoryItems);
		Backpack.gameObject.SetActive(false);
	}

	public void ShowGamble()
	{
		// Pools the items of all three categories so the Gambler draws from guns, skills and
		// abilities together.
		Item[] gunCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.GetGunCategoryItems();
		Item[] skillCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.GetSkillCategoryItems();
		Item[] abilityCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.GetAbilityCategoryItems();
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
		for (int k = 0; k < abilityCategoryItems.Length; k++)
		{
			pool.Add(abilityCategoryItems[k]);
		}
		// Draws three picks without replacement, since each pick is removed from the pool. With 7
		// pooled items the draws come from 7, then 6, then 5 entries.
		int pickCount = 0;
		while (pickCount < 3)
		{
			int index = RandomUtil.RandomIdx(pool.Count, false);
			picked[pickCount] = pool[index];
			pool.RemoveAt(index);
			pickCount++;
		}
		RefreshByItems(picked);
		Backpack.gameObject.SetActive(false);
	}

	/// <summary>
	/// Ends the choice without applying any item.
	/// </summary>
	public void DoEscape()
	{
		if (OnItemConfirmAction != null)
		{
			OnItemConfirmAction();
		}
		base.ClosePanel();
	}

	/// <summary>
	/// Uses one restore charge, refills HP and fires the callback. It then counts the use in the
	/// runtime stats before the Soldier bonus and the close.
	/// </summary>
	public void RestorePlayerHP()
	{
		MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.UseRestoreHP();
		MonoSingleton<GamePlayCtrl>.Instance.Player.RestoreHPFull();
		if (OnItemConfirmAction != null)
		{
			OnItemConfirmAction();
		}
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.UseHPRestoreCnt, 1);

		// For the Soldier, restoring HP also runs one ability. It is the first
		// ability, or the second when the first is AIMilkLv1, so that case needs at least 2
		// entries.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Soldier)
		{
			Item[] abilityCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.GetAbilityCategoryItems();
			if (abilityCategoryItems.Length > 0)
			{
				if (typeof(AIMilkLv1).IsInstanceOfType(abilityCategoryItems[0]))
				{
					((AbilityItem)abilityCategoryItems[1]).RunEffect();
				}
				else
				{
					((AbilityItem)abilityCategoryItems[0]).RunEffect();
				}
			}
		}

		base.ClosePanel();
	}

	/// <summary>
	/// Same close sequence as DoEscape, with nothing applied.
	/// </summary>
	public void GiveUp()
	{
		if (OnItemConfirmAction != null)
		{
			OnItemConfirmAction();
		}
		base.ClosePanel();
	}

	/// <summary>
	/// Same close sequence as DoEscape; the overheat button leads here.
	/// </summary>
	public void Overheat()
	{
		if (OnItemConfirmAction != null)
		{
			OnItemConfirmAction();
		}
		base.ClosePanel();
	}

	/// <summary>
	/// Enters the boss room and refills HP, but keeps the panel open. It switches back to the
	/// normal item buttons with no restore, boss, escape or huge-wave option, and refreshes the
	/// backpack. The gun upgrade button follows the same Hard level-4 rule as OnEnable.
	/// </summary>
	public void EnterBossRoom()
	{
		MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.EnterBossRoom();
		MonoSingleton<GamePlayCtrl>.Instance.Player.RestoreHPFull();
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Gambler)
		{
			BtnGuns.SetActive(false);
			BtnSkills.SetActive(false);
			BtnAbilities.SetActive(false);
			BtnGamble.SetActive(true);
			CommBtnLayoutGrp.padding.top = 100;
		}
		else
		{
			BtnGuns.SetActive(true);
			BtnSkills.SetActive(true);
			BtnAbilities.SetActive(true);
			BtnGamble.SetActive(false);
		}
		BtnRestoreHP.SetActive(false);
		BtnBoss.SetActive(false);
		BtnEscape.SetActive(false);
		BtnHugeWave.SetActive(false);
		Backpack.RefreshBackpack();
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber >= 4)
			{
				BtnGunUpgrade.SetActive(true);
			}
			else
			{
				BtnGunUpgrade.SetActive(false);
			}
		}
		else
		{
			BtnGunUpgrade.SetActive(false);
		}
	}

	/// <summary>
	/// Like EnterBossRoom, but it does not enter the boss room or refill HP, and it keeps the
	/// restore HP button visible.
	/// </summary>
	public void FaceHugeWave()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Gambler)
		{
			BtnGuns.SetActive(false);
			BtnSkills.SetActive(false);
			BtnAbilities.SetActive(false);
			BtnGamble.SetActive(true);
			CommBtnLayoutGrp.padding.top = 100;
		}
		else
		{
			BtnGuns.SetActive(true);
			BtnSkills.SetActive(true);
			BtnAbilities.SetActive(true);
			BtnGamble.SetActive(false);
		}
		BtnRestoreHP.SetActive(true);
		BtnHugeWave.SetActive(false);
		BtnBoss.SetActive(false);
		BtnEscape.SetActive(false);
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber >= 4)
			{
				BtnGunUpgrade.SetActive(true);
			}
			else
			{
				BtnGunUpgrade.SetActive(false);
			}
		}
		else
		{
			BtnGunUpgrade.SetActive(false);
		}
	}

	/// <summary>
	/// Switches to the item view and rebuilds the list. It clears the description and the old
	/// heads, creates one UIItem per entry under HeadItemParent, then calls ReloadAllHeads so
	/// TabCtrl sees the new children. An empty array leaves no heads.
	/// </summary>
	public void RefreshByItems(Item[] items)
	{
		gameObject.SetActive(true);
		CategorySelectArea.SetActive(false);
		ItemSelectArea.SetActive(true);
		TabCtrl.CleanDesc();
		TabCtrl.DestroyAllHeads();
		for (int i = 0; i < items.Length; i++)
		{
			// The prefab is loaded from Resources on each pass. After reparenting, the local scale
			// is set back to one because SetParent keeps world scale by default.
			UIItem head = Resources.Load<UIItem>("Prefabs/UI/UIItem");
			head = Object.Instantiate<UIItem>(head);
			head.transform.SetParent(TabCtrl.HeadItemParent);
			head.theItem = items[i];
			head.transform.localScale = Vector3.one;
		}
		TabCtrl.ReloadAllHeads();
	}

	/// <summary>
	/// Does nothing when no head is selected. For weapons and skills, a GetFreeSlotIdx of -1 means
	/// no free slot, so the matching switch sub-panel takes over instead of applying the item. Any
	/// other item type applies at once.
	/// </summary>
	public void ConfirmUseCurrentItem()
	{
		UIItem selected = (UIItem)TabCtrl.CurrentSelected;
		if (selected == null)
		{
			return;
		}
		if (typeof(WeaponItem).IsInstanceOfType(selected.theItem))
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() == -1)
			{
				PanelChooseItemGunSwitch.RefreshSwitchThings(selected.theItem);
			}
			else
			{
				DoConfirmUseCurrentItem();
			}
		}
		else if (typeof(SkillItem).IsInstanceOfType(selected.theItem))
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GetFreeSlotIdx() == -1)
			{
				PanelChooseItemSkillSwitch.RefreshSwitchThings(selected.theItem);
			}
			else
			{
				DoConfirmUseCurrentItem();
			}
		}
		else
		{
			DoConfirmUseCurrentItem();
		}
	}

	/// <summary>
	/// Expects a selected head, which ConfirmUseCurrentItem checks before calling here. Setting the
	/// panel inactive also triggers OnDisable.
	/// </summary>
	public void DoConfirmUseCurrentItem()
	{
		UIItem selected = (UIItem)TabCtrl.CurrentSelected;
		selected.theItem.RunEffect();
		if (OnItemConfirmAction != null)
		{
			OnItemConfirmAction();
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// With no free gun slot the upgrade sub-panel takes over. Otherwise the current gun levels up
	/// here, before the shared finish.
	/// </summary>
	public void ConfirmUseGunUpgrade()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() == -1)
		{
			PanelChooseItemGunUpgrade.RefreshSwitchThings();
		}
		else
		{
			MonoSingleton<GamePlayCtrl>.Instance.Player.CurrGun.SetUpgradeLevelUp();
			DoConfirmUseGunUpgrade();
		}
	}

	/// <summary>
	/// Shared finish for the gun upgrade: it fires the callback, counts the upgrade in the runtime
	/// stats and closes the panel.
	/// </summary>
	public void DoConfirmUseGunUpgrade()
	{
		if (OnItemConfirmAction != null)
		{
			OnItemConfirmAction();
		}
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.UseGunUpgradeCnt, 1);
		base.ClosePanel();
	}
}
