using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What scene 1's menu would hold beyond its references: an option for each difficulty, character
/// and illumination, the settings toggles, the statistics list, the story steps, the scrolling
/// achievement lists, the music tracks, the upgrade and research rows, the mission list, the gift
/// buttons, and the pop-ups that wait hidden. Called while scene 1 is built, after the canvas is filled.
/// </summary>
public static partial class GameScenes
{
	public static void MenuScene(UICanvas canvas)
	{
		UIArcadeModeOptionCtrl arcade = canvas.PanelGuardSubMode.ArcadeModeCtrl;
		UIEndlessModeCtrl endless = canvas.PanelGuardSubMode.EndlessModeCtrl;

		// Hard is locked until Normal is cleared; the prices of the characters are the code's
		foreach (ArcadeLevelModeCtrl.EDifficulty d in Enum.GetValues(typeof(ArcadeLevelModeCtrl.EDifficulty)))
		{
			Option<UIDifficultyOption>(arcade.DifficultFocus, d.ToString()).Difficulty = d;
		}
		arcade.DifficultFocus.ParentTrans.Find("Hard").gameObject.AddComponent<UILockArea>().LockName = "HardDiffiicultyLock";
		foreach (ArcadeLevelModeCtrl.ECharactor c in Enum.GetValues(typeof(ArcadeLevelModeCtrl.ECharactor)))
		{
			Option<UICharactorOption>(arcade.CharactorFocus, c.ToString()).Charactor = c;
			Option<UICharactorOption>(endless.CharactorFocus, c.ToString()).Charactor = c;
		}
		foreach (EndlessLevelModeCtrl.EIllumination i in Enum.GetValues(typeof(EndlessLevelModeCtrl.EIllumination)))
		{
			Option<UIIlluminationOption>(endless.IlluminationFocus, i.ToString()).Illumination = i;
		}

		// the settings toggles, each with its Toggle on its own object and UIToggle left unassigned
		// (its Start finds the Toggle there), and the statistics list with a line for each saved
		// counter
		Engine.NotFilled.UnionWith(new[] { typeof(ToggleBGMMute), typeof(ToggleDynamicJoystick), typeof(ToggleVibrate) });
		Transform baseThings = canvas.PanelConfig.BaseThings.transform;
		Item<ToggleBGMMute>(baseThings, "ToggleBGMMute").gameObject.AddComponent<Toggle>();
		Item<ToggleDynamicJoystick>(baseThings, "ToggleDynamicJoystick").gameObject.AddComponent<Toggle>();
		Item<ToggleVibrate>(baseThings, "ToggleVibrate").gameObject.AddComponent<Toggle>();
		Transform list = Item<RectTransform>(baseThings, "StatList");
		foreach (GameStatistic.EItem s in Enum.GetValues(typeof(GameStatistic.EItem)))
		{
			StatDispItem item = Item<StatDispItem>(list, s.ToString());
			item.DispItem = s;
			item.Txt = item.gameObject.AddComponent<Text>();
		}

		// the story steps: text keys only, no pictures; the story stops time while it shows
		UIPanelStory story = canvas.PanelStory;
		story.UseTimeStop = true;
		story.BeginStorySteps.Add(Step("story_begin_1"));
		story.BeginStorySteps.Add(Step("story_begin_2"));
		story.NormalEndStorySteps.Add(Step("story_normal_end_1"));
		story.NormalEndStorySteps.Add(Step("story_normal_end_2"));
		story.HardEndStorySteps.Add(Step("story_hard_end_1"));

		// the achievement lists scroll (the panel sets their position on each tab)
		canvas.PanelAchievement.AllGotAchListCtrl.gameObject.AddComponent<ScrollRect>();
		canvas.PanelAchievement.AllNotGotAchListCtrl.gameObject.AddComponent<ScrollRect>();

		// the music tracks that the code plays by name, blank
		Transform bgm = UnityEngine.Object.FindObjectOfType<GameBGMCtrl>().transform;
		foreach (string track in new[] { "MainMenu", "Intro", "BattleNormal", "BattleBossNormal", "HugeWave", "RockPart2", "BossChaosStyle1Part2", "BossChaosSummon1", "BossChaosStyle2", "BossChaosStyle3" })
		{
			Item<AudioSource>(bgm, track);
		}

		// the upgrade and research screens: a tab head for skills and one for abilities, a row for
		// each item that has upgrades (with its level pips), and the research rows copied from a
		// hidden template for every skill and every ability's first level
		var skills = SkillItemMgr.GetAllSkillItem().ConvertAll(i => (UpgradeAbleItem)i);
		var abilities = AbilityRelationMgr.GetAllFirstLvItem().ConvertAll(i => (UpgradeAbleItem)i);
		UIPanelUpgrade upgrade = canvas.PanelUpgrade;
		TabHeads(upgrade.UpgradeTabTypeCtrl);
		UpgradeRows(upgrade.ScrollViewSkill.transform, skills);
		UpgradeRows(upgrade.ScrollViewAbilities.transform, abilities);
		UIPanelUnlock research = canvas.PanelUnlock;
		TabHeads(research.TabTypeCtrl);
		ResearchRows(research.SkillItemsOrder, research.ScrollViewSkill.transform, skills);
		ResearchRows(research.AbilityItemsOrder, research.ScrollViewAbilities.transform, abilities);

		// the mission list's page of ten, each with its button and three score stars, and the stars
		// of the complete panel
		for (int i = 0; i < 10; i++)
		{
			UIMissionItem mission = Item<UIMissionItem>(canvas.PanelMissions.MissionBlockGrids, "UIMissionItem");
			Engine.Fill(mission.gameObject);
			Pips(mission.Scores, 3);
			mission.Btn.onClick.AddListener(mission.StartTheMission);
		}
		Pips(canvas.PanelMissionComplete.MissionScoreStarCtrl, 3);

		// the gift buttons of the Arcade and Endless options and of the research screen: a Button
		// that the ButtonTGift on it wires to the gift's video, and its texts
		GiftButton(arcade.ADGiftButton);
		GiftButton(endless.ADGiftButton);
		GiftButton(research.ADGiftButton);

		// the pop-ups and the achievement's share view wait hidden until something opens them
		canvas.PanelAchievement.AchShow.gameObject.SetActive(false);
		canvas.RateC.gameObject.SetActive(false);
		canvas.PowerPurchaseCtrl.gameObject.SetActive(false);
		canvas.GamePurchaseCtrl.gameObject.SetActive(false);
	}

	static void TabHeads(UITabCtrl tabs)
	{
		Item<UITabHead>(tabs.HeadItemParent, "Skills");
		Item<UITabHead>(tabs.HeadItemParent, "Abilities");
	}

	static void GiftButton(GameObject go)
	{
		go.AddComponent<ButtonTGift>().TGiftButton = go.AddComponent<Button>();
		Engine.Fill(go);
	}

	static void UpgradeRows(Transform parent, List<UpgradeAbleItem> items)
	{
		foreach (UpgradeAbleItem item in items.FindAll(i => i.GetUpgradeDesc() != ""))
		{
			UIUpgradeItem row = Item<UIUpgradeItem>(parent, item.GetType().Name);
			row.ItemName = item.GetType().Name;
			Engine.Fill(row.gameObject);
			Pips(row.LevelDispCtrl, item.GetMaxLevel());
		}
	}

	static void ResearchRows(UIUnlockResearchItemOrder order, Transform parent, List<UpgradeAbleItem> items)
	{
		order.transform.SetParent(parent, false);
		order.ItemNames = items.ConvertAll(i => i.GetType().Name).ToArray();
		Engine.Fill(order.gameObject);
		order.theItemTmplt.gameObject.SetActive(false);
	}

	/// <summary>A row of pips, each with its on and off look.</summary>
	static void Pips(TwoStateItemCtrl row, int count)
	{
		row.Items = new TwoStateItem[count];
		for (int i = 0; i < count; i++)
		{
			row.Items[i] = Item<TwoStateItem>(row.transform, "Pip" + i);
			Engine.Fill(row.Items[i].gameObject);
		}
	}

	static T Option<T>(UIScrollFocus focus, string name) where T : Component
	{
		return Item<T>(focus.ParentTrans, name);
	}

	static T Item<T>(Transform parent, string name) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	static UIPanelStory.StoryStep Step(string key)
	{
		return new UIPanelStory.StoryStep { ImageName = "", TxtKey = key };
	}
}
