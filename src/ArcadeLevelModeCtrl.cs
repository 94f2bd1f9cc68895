/*
 * Runs one arcade run: it advances levels, sizes each level's waves, records difficulty-based
 * milestones and builds the random gun, skill and ability offers made between levels. StartArcade
 * resets the run counters, creates the first level and hooks GoNextLevel to the item panel's
 * confirm event, so each confirmed pick replaces the current ArcadeLevelCtrl with the next one.
 * When a level ends, CurrentLevelFinishDo saves statistics and then opens either the pass panel or
 * the category choice. The offers are drawn by the Get...CategoryItems methods from LevelNumber,
 * the equipped items and Charactor. SetCharactor applies per-character HP, restore and ability
 * changes that later offers also depend on.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArcadeLevelModeCtrl : MonoBehaviour
{
	/// <summary>
	/// Character choice for the run; SetCharactor, GetRewardPrepareCound, GetCostOfCharactor and
	/// the ability filtering all branch on it.
	/// </summary>
	public enum ECharactor
	{
		Soldier,
		Hunk,
		Gambler,
		Barbarrian,
		Passerby,
		Hacker,
		Thug,
		Destroyer,
		Hunter,
		Engineer
	}

	public enum EDifficulty
	{
		Normal,
		Hard
	}

	/// <summary>
	/// Current level, counted from 1; it starts at 0, so the first GoNextLevel makes it 1.
	/// Milestone checks and every reward lookup read it.
	/// </summary>
	public int LevelNumber;

	public ArcadeLevelCtrl CurrentLevelCtrl;

	/// <summary>
	/// Reset to 0 by StartArcade.
	/// </summary>
	public int StarGotInRuntime;

	/// <summary>
	/// Restore-HP allowance for a run. StartArcade copies it into _restoreCanUseRuntime, and
	/// GoNextLevel compares the two to tell whether any restore was spent.
	/// </summary>
	public int RestoreCanUseCnt = 2;

	/// <summary>
	/// Restores left in this run; UseRestoreHP counts it down and stops at 0.
	/// </summary>
	protected int _restoreCanUseRuntime = 2;

	protected bool _hasStartArcade;

	public int WaveStartRestoreHPRate;

	/// <summary>
	/// Becomes false the first time a finished level sees a cached injury, and nothing in this
	/// class sets it back, so one hit rules out the no-injury milestones for the rest of the run.
	/// </summary>
	protected bool IsNoInjured = true;

	/// <summary>
	/// Boss levels; CanEnterBossRoom answers true on the level just before each of these.
	/// </summary>
	public int Boss1Level = 8;

	public int Boss2Level = 13;

	public int BossHard1Level = 8;

	public int BossHard2Level = 14;

	public int BossHard3Level = 19;

	public bool NeedEnterBossRoom;

	/// <summary>
	/// Huge-wave levels; CanFaceHugeWave answers true on the level just before each of these.
	/// </summary>
	public int HugeWave1Level = 8;

	public int HugeHardWave1Level = 8;

	public int HugeHardWave2Level = 14;

	public bool NeedFaceHugeWave;

	/// <summary>
	/// Final level per difficulty, compared by IsThisTheLastLevel; reaching it changes both
	/// GoNextLevel's statistics and CurrentLevelFinishDo's ending.
	/// </summary>
	public int LastLevelNormal = 13;

	public int LastLevelHard = 19;

	public EDifficulty Difficulty;

	public ECharactor Charactor;

	public bool IsTutorial;

	/// <summary>
	/// Stays true until a Hacker's starting abilities are granted, so GetRewardPrepareCound gives a
	/// Hacker 3 picks for that one grant and 2 afterwards.
	/// </summary>
	private bool _hackerAbilityAtBegin = true;

	public bool HasShowedInjuredInTutorial;

	/// <summary>
	/// Starts a run: restores and stars are reset, the first level is built, and later levels come
	/// from item confirmations.
	/// </summary>
	public void StartArcade()
	{
		// The restore count must be copied before GoNextLevel, which compares it with
		// RestoreCanUseCnt when the first level is also the last.
		_restoreCanUseRuntime = RestoreCanUseCnt;
		StarGotInRuntime = 0;
		GoNextLevel();
		// The subscription is made after the first GoNextLevel, so only the confirm events that
		// come later advance the level; OnDestroy removes it again.
		MonoSingleton<UICanvas>.Instance.PanelChooseItem.OnItemConfirmAction += GoNextLevel;
		_hasStartArcade = true;
		if (IsTutorial)
		{
			MonoSingleton<UICanvas>.Instance.PanelStory.OpenPanel();
			MonoSingleton<UICanvas>.Instance.PanelStory.ShowBeginStory();
			MonoSingleton<UICanvas>.Instance.TutorialCtrl.CloseAll();
			// Invoke finds DelayPlayBGM by its string name, so renaming that method would leave
			// this call doing nothing, with no compile error.
			Invoke("DelayPlayBGM", 0.3f);
		}
		else if (ADUtil.IsUsingAD() && !ADUtil.IsNoAdsPurchased())
		{
		}
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.PlayTimes);
		// Resets the time scale to normal speed for the new run.
		Time.timeScale = 1f;
	}

	protected void DelayPlayBGM()
	{
		MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BattleNormal");
		Debug.Log("BattleNormal2");
	}

	/// <summary>
	/// Unsubscribes GoNextLevel only if StartArcade ran. Each link in the chain is null-checked, so
	/// a missing canvas or panel skips the removal instead of throwing.
	/// </summary>
	public void OnDestroy()
	{
		if (_hasStartArcade && MonoSingleton<UICanvas>.Instance != null && MonoSingleton<UICanvas>.Instance.PanelChooseItem != null && MonoSingleton<UICanvas>.Instance.PanelChooseItem.OnItemConfirmAction != null)
		{
			MonoSingleton<UICanvas>.Instance.PanelChooseItem.OnItemConfirmAction -= GoNextLevel;
		}
	}

	/// <summary>
	/// Spends one restore if any are left; at 0 the call does nothing, so callers should check
	/// CanUseRestoreHP first.
	/// </summary>
	public void UseRestoreHP()
	{
		if (_restoreCanUseRuntime > 0)
		{
			_restoreCanUseRuntime--;
		}
	}

	public bool CanUseRestoreHP()
	{
		return _restoreCanUseRuntime > 0;
	}

	public int GetCanRestoreCnt()
	{
		return _restoreCanUseRuntime;
	}

	/// <summary>
	/// Replaces the current level with the next one and records arrival milestones. Called once
	/// directly by StartArcade and then by each confirm on the item panel.
	/// </summary>
	public void GoNextLevel()
	{
		if (CurrentLevelCtrl != null)
		{
			// The old level and its waves are destroyed before LevelNumber advances, so only one
			// ArcadeLevelCtrl is ever current.
			UnityEngine.Object.DestroyImmediate(CurrentLevelCtrl.gameObject);
		}
		// LevelNumber is raised before CreateLevel, so the wave count and Level are set for the
		// new level.
		LevelNumber++;
		CurrentLevelCtrl = CreateLevel(LevelNumber);
		CurrentLevelCtrl.StartLevel();
		// When this dev switch is on, the category panel opens at once for every level after the
		// first. LevelNumber is lowered by one around the call, so anything read during the open
		// still sees the level just left.
		if (MonoSingleton<GamePlayCtrl>.Instance.Dev.LastLevelArcadeItemChoose && LevelNumber > 1)
		{
			LevelNumber--;
			MonoSingleton<UICanvas>.Instance.PanelChooseItem.OpenAsCategorySelect();
			LevelNumber++;
		}
		// First arrival at Normal level 13: the arrival is counted, and the drill-gun unlock tip
		// is shown when GameStatistic reports that count as 1. GetGunCategoryItems adds the drill
		// gun once the count reaches 2.
		if (Difficulty == EDifficulty.Normal && LevelNumber == 13)
		{
			MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NLv13ArriveCnt);
			if (GameStatistic.GetStatNumber(GameStatistic.EItem.NLv13ArriveCnt) == 1)
			{
				MonoSingleton<UICanvas>.Instance.UnlockTips.ShowUnlockNoItem(JsonLocalization.GetLanText("unlcktip_drill_gun"));
			}
		}
		// Reaching the last level with the runtime count still equal to the allowance means no
		// restore was used; for example, allowance 2 and 2 left counts, while 1 left does not.
		if (IsThisTheLastLevel() && RestoreCanUseCnt == _restoreCanUseRuntime)
		{
			if (Difficulty == EDifficulty.Normal)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NoHPRegenGotNormalEndLevelCnt);
			}
			else if (Difficulty == EDifficulty.Hard)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NoHpRegenGotDarkEndLevelCnt);
			}
		}
	}

	/// <summary>
	/// Builds a child GameObject carrying the level's ArcadeLevelCtrl and sizes its Waves array
	/// from GetWaveCntByLevelNumber; StartLevel is left to the caller.
	/// </summary>
	public ArcadeLevelCtrl CreateLevel(int levelNumber)
	{
		GameObject levelObject = new GameObject("ArcadeLevelCtrl");
		levelObject.transform.SetParent(transform);
		ArcadeLevelCtrl arcadeLevelCtrl = levelObject.AddComponent<ArcadeLevelCtrl>();
		arcadeLevelCtrl.Level = levelNumber;
		int waveCountByLevelNumber = GetWaveCntByLevelNumber(levelNumber);
		// A new array of a reference type holds only nulls here, so for Normal level 8 this gives
		// 3 empty wave slots for ArcadeLevelCtrl to fill.
		arcadeLevelCtrl.Waves = new WaveCtrl[waveCountByLevelNumber];
		return arcadeLevelCtrl;
	}

	/// <summary>
	/// Wave count per level: 1 for every tutorial level and for any level not listed below.
	/// </summary>
	public int GetWaveCntByLevelNumber(int levelNumber)
	{
		if (IsTutorial)
		{
			return 1;
		}
		// Normal gives 3 waves on levels 8 and 13, the same numbers as Boss1Level and Boss2Level
		// by default.
		if (Difficulty == EDifficulty.Normal)
		{
			switch (levelNumber)
			{
			case 8:
				return 3;
			case 13:
				return 3;
			default:
				return 1;
			}
		}
		// Hard gives, for example, 3 waves on levels 8 and 14, 2 on levels 12 and 16, and 1 on
		// every other level.
		if (Difficulty == EDifficulty.Hard)
		{
			switch (levelNumber)
			{
			case 8:
				return 3;
			case 12:
				return 2;
			case 14:
				return 3;
			case 15:
				return 1;
			case 16:
				return 2;
			case 17:
				return 1;
			default:
				return 1;
			}
		}
		return 1;
	}

	/// <summary>
	/// Runs when a level is cleared: it updates statistics, saves them, then ends the run or opens
	/// the next reward choice.
	/// </summary>
	public void CurrentLevelFinishDo()
	{
		if (IsTutorial)
		{
			// The tutorial ends after level 4 with its own pass screen. The earlier tutorial
			// levels go straight to the reward choice, with none of the statistics below.
			if (LevelNumber == 4)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.PassTutorialCnt);
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.SaveCaches();
				MonoSingleton<UICanvas>.Instance.PanelPass.OpenPanel();
				MonoSingleton<UICanvas>.Instance.PanelPass.ShowAsTutorailFinish();
			}
			else
			{
				MonoSingleton<UICanvas>.Instance.PanelChooseItem.OpenAsCategorySelect();
			}
			return;
		}
		// Every non-tutorial clear is counted before the milestones specific to the difficulty.
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.LevelPassCnt);
		if (Difficulty == EDifficulty.Normal)
		{
			if (LevelNumber == 4)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NLv4PassCnt);
			}
			else if (LevelNumber == 8)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NLv8PassCnt);
			}
			else if (LevelNumber == 13)
			{
				// On Normal, level 13 is also LastLevelNormal by default, so this pass counter and
				// the one in the last-level branch both rise on the final clear.
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NLvAllPassCnt);
			}
		}
		// The injury count is read from the runtime cache, which decides whether the no-injury
		// milestones at levels 6, 10 and 13 can still count.
		if (MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.GetInCache(GameStatistic.EItem.InjuredCnt) > 0)
		{
			IsNoInjured = false;
		}
		if (IsNoInjured && Difficulty == EDifficulty.Normal)
		{
			if (LevelNumber == 6)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NLvNoIj6PassCnt);
			}
			else if (LevelNumber == 10)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NLvNoIj10PassCnt);
			}
			else if (LevelNumber == 13)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.NLvNoIjAllPassCnt);
			}
		}
		// Saves the per-level counters before the last-level branch, which adds and saves its own
		// counter again.
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.SaveCaches();
		if (IsThisTheLastLevel())
		{
			if (Difficulty == EDifficulty.Normal)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.PassNormalCnt);
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.SaveCaches();
				MonoSingleton<UICanvas>.Instance.PanelPass.OpenPanel();
				MonoSingleton<UICanvas>.Instance.PanelPass.ShowAsNormalFinish();
				// The first Normal clear unlocks Hard, shows its tip and stores difficulty index
				// 1, which is EDifficulty.Hard's value, as the last one chosen.
				HardDiffiicultyLock hardDiffiicultyLock = new HardDiffiicultyLock();
				if (!hardDiffiicultyLock.HasUnlocked())
				{
					hardDiffiicultyLock.SetUnlocked();
					MonoSingleton<UICanvas>.Instance.UnlockTips.ShowUnlockNoItem(hardDiffiicultyLock.GetUnlockedTipLocalLan());
					MonoSingleton<UICanvas>.Instance.PanelGuardSubMode.ArcadeModeCtrl.SaveLastDifficultyIdx(1);
				}
			}
			else if (Difficulty == EDifficulty.Hard)
			{
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.PassHardCnt);
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.SaveCaches();
				MonoSingleton<UICanvas>.Instance.PanelPass.OpenPanel();
				MonoSingleton<UICanvas>.Instance.PanelPass.ShowAsHardFinish();
			}
		}
		else
		{
			// Any level that is not the last leads to the reward choice; confirming an item there
			// calls GoNextLevel through the subscription made in StartArcade.
			MonoSingleton<UICanvas>.Instance.PanelChooseItem.OpenAsCategorySelect();
		}
	}

	public void AllLevelPassDo()
	{
		MonoSingleton<UICanvas>.Instance.PanelPass.OpenPanel();
	}

	/// <summary>
	/// The boss-room flag is set by EnterBossRoom, read here and cleared by SetHasEnteredBossRoom.
	/// </summary>
	public bool ShouldEnterBossRoom()
	{
		return NeedEnterBossRoom;
	}

	public void SetHasEnteredBossRoom()
	{
		NeedEnterBossRoom = false;
	}

	public void EnterBossRoom()
	{
		NeedEnterBossRoom = true;
	}

	/// <summary>
	/// True on the level before a boss level; with the defaults that is levels 7 and 12 on Normal
	/// and levels 7, 13 and 18 on Hard.
	/// </summary>
	public bool CanEnterBossRoom()
	{
		if (Difficulty == EDifficulty.Normal)
		{
			Debug.Log(" LevelNumber:" + LevelNumber);
			if (LevelNumber == Boss1Level - 1 || LevelNumber == Boss2Level - 1)
			{
				Debug.Log("Boss LevelNumber:" + LevelNumber + " / " + Boss2Level);
				return true;
			}
		}
		else if (Difficulty == EDifficulty.Hard && (LevelNumber == BossHard1Level - 1 || LevelNumber == BossHard2Level - 1 || LevelNumber == BossHard3Level - 1))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The huge-wave flag works like the boss-room flag, through FaceHugeWave, this query and
	/// SetHasFacedHugeWave.
	/// </summary>
	public bool ShouldFaceHugeWave()
	{
		return NeedFaceHugeWave;
	}

	public void SetHasFacedHugeWave()
	{
		NeedFaceHugeWave = false;
	}

	public void FaceHugeWave()
	{
		NeedFaceHugeWave = true;
	}

	/// <summary>
	/// True on the level before a huge wave; with the defaults that is level 7 on Normal and levels
	/// 7 and 13 on Hard.
	/// </summary>
	public bool CanFaceHugeWave()
	{
		if (Difficulty == EDifficulty.Normal)
		{
			if (LevelNumber == HugeWave1Level - 1)
			{
				return true;
			}
		}
		else if (Difficulty == EDifficulty.Hard && (LevelNumber == HugeHardWave1Level - 1 || LevelNumber == HugeHardWave2Level - 1))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only Normal and Hard are checked, and each against its own last-level field.
	/// </summary>
	public bool IsThisTheLastLevel()
	{
		if (Difficulty == EDifficulty.Normal)
		{
			if (LevelNumber == LastLevelNormal)
			{
				return true;
			}
		}
		else if (Difficulty == EDifficulty.Hard && LevelNumber == LastLevelHard)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Number of choices offered per category: 3 for the Gambler, 3 for a Hacker until the starting
	/// grant clears _hackerAbilityAtBegin, and 2 otherwise.
	/// </summary>
	public int GetRewardPrepareCound()
	{
		if (Charactor == ECharactor.Gambler)
		{
			return 3;
		}
		if (Charactor == ECharactor.Hacker && _hackerAbilityAtBegin)
		{
			return 3;
		}
		return 2;
	}

	/// <summary>
	/// Builds the gun offer: the current level's configured guns, minus the equipped guns, plus the
	/// drill gun once it is unlocked. Picks are drawn by weight without replacement, and on Hard
	/// from level 6 they also get random upgrade levels.
	/// </summary>
	public Item[] GetGunCategoryItems()
	{
		// The first gun offer after the MilkLv1 ability is in use gives only its award gun and
		// marks the award as taken, so every later call falls through to the normal pool.
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.IsUsing() && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.HasTokenAward())
		{
			MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.TakeAward();
			return new Item[1]
			{
				DevCtrl.GetWeaponItemByNameString(MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.AwardGunItemName)
			};
		}
		ArcadeLevelRewardConf levelRewardConf = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetLevelRewardConf(LevelNumber);
		ArcadeLevelRewardConf.ItemRewardConf[] guns = levelRewardConf.Guns;
		// The class names of the equipped guns are matched against ItemClassName. For each gun,
		// the first matching entry has its name blanked, which keeps it out of the pool built
		// below.
		string[] equippedGunNames = new string[2];
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item != null)
		{
			equippedGunNames[0] = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name;
		}
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item != null)
		{
			equippedGunNames[1] = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name;
		}
		for (int i = 0; i < 2; i++)
		{
			if (string.IsNullOrEmpty(equippedGunNames[i]))
			{
				continue;
			}
			for (int j = 0; j < guns.Length; j++)
			{
				if (guns[j].ItemClassName == equippedGunNames[i])
				{
					guns[j].ItemClassName = string.Empty;
					break;
				}
			}
		}
		List<ArcadeLevelRewardConf.ItemRewardConf> readyGuns = new List<ArcadeLevelRewardConf.ItemRewardConf>();
		for (int k = 0; k < guns.Length; k++)
		{
			if (!string.IsNullOrEmpty(guns[k].ItemClassName))
			{
				readyGuns.Add(guns[k]);
			}
		}
		// The drill gun joins the pool at weight 600 after two arrivals at Normal level 13 or any
		// full Normal clear.
		if (GameStatistic.GetStatNumber(GameStatistic.EItem.NLv13ArriveCnt) >= 2 || GameStatistic.GetStatNumber(GameStatistic.EItem.NLvAllPassCnt) > 0)
		{
			ArcadeLevelRewardConf.ItemRewardConf itemRewardConf = new ArcadeLevelRewardConf.ItemRewardConf();
			itemRewardConf.ItemClassName = "WIDrillGun";
			itemRewardConf.RandomWeight = 600;
			readyGuns.Add(itemRewardConf);
		}
		string readyGunNames = string.Empty;
		for (int l = 0; l < readyGuns.Count; l++)
		{
			readyGunNames = readyGunNames + readyGuns[l].ItemClassName + ", ";
		}
		Debug.Log("readyGuns = " + readyGunNames);
		int rewardPrepareCound = GetRewardPrepareCound();
		string[] pickedGunNames = new string[rewardPrepareCound];
		// Each round rebuilds the weights from the guns still left, draws one index and removes
		// that entry, so the same gun is never offered twice; the Gambler gets 3 distinct guns.
		for (int m = 0; m < rewardPrepareCound; m++)
		{
			int[] weights = new int[readyGuns.Count];
			for (int n = 0; n < readyGuns.Count; n++)
			{
				weights[n] = readyGuns[n].RandomWeight;
			}
			int index = RandomUtil.RandomIdxUseWeight(weights);
			pickedGunNames[m] = readyGuns[index].ItemClassName;
			readyGuns.RemoveAt(index);
		}
		// The best upgrade level among the equipped guns sets the range. If the best is 5, the
		// minimum is 3, and Random.Range(3, 6) with int arguments gives 3, 4 or 5. With no
		// upgraded gun, both ends are 1.
		int bestUpgradeLv = 0;
		Gun slot0 = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0;
		Gun slot1 = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1;
		if (slot0 != null && slot0.UpgradeLevel > bestUpgradeLv)
		{
			bestUpgradeLv = slot0.UpgradeLevel;
		}
		if (slot1 != null && slot1.UpgradeLevel > bestUpgradeLv)
		{
			bestUpgradeLv = slot1.UpgradeLevel;
		}
		int minUpgradeLv = bestUpgradeLv - 2;
		if (minUpgradeLv < 1)
		{
			minUpgradeLv = 1;
		}
		if (bestUpgradeLv < 1)
		{
			bestUpgradeLv = 1;
		}
		Item[] items = new Item[rewardPrepareCound];
		for (int i = 0; i < pickedGunNames.Length; i++)
		{
			items[i] = DevCtrl.GetWeaponItemByNameString(pickedGunNames[i]);
			// Only Hard from level 6 upgrades the offered guns, which are cast to WeaponItem so
			// SetUpgradeLv can be called.
			if (Difficulty == EDifficulty.Hard && LevelNumber >= 6)
			{
				WeaponItem weaponItem = (WeaponItem)items[i];
				weaponItem.SetUpgradeLv(UnityEngine.Random.Range(minUpgradeLv, bestUpgradeLv + 1));
			}
		}
		return items;
	}

	/// <summary>
	/// Builds the skill offer from the level's configured skills, without the equipped skills and
	/// without any skill that is locked or disabled. New unlocks are heavily favoured in the draw.
	/// </summary>
	public Item[] GetSkillCategoryItems()
	{
		ArcadeLevelRewardConf levelRewardConf = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetLevelRewardConf(LevelNumber);
		ArcadeLevelRewardConf.ItemRewardConf[] skills = levelRewardConf.Skills;
		string[] equippedSkillNames = new string[2];
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item != null)
		{
			equippedSkillNames[0] = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item.GetType().Name;
		}
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item != null)
		{
			equippedSkillNames[1] = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item.GetType().Name;
		}
		for (int i = 0; i < 2; i++)
		{
			if (string.IsNullOrEmpty(equippedSkillNames[i]))
			{
				continue;
			}
			for (int j = 0; j < skills.Length; j++)
			{
				if (skills[j].ItemClassName == equippedSkillNames[i])
				{
					skills[j].ItemClassName = string.Empty;
					break;
				}
			}
		}
		// Every skill known to SkillItemMgr is checked. A skill that is locked or disabled has its
		// first matching entry blanked, the same way as the equipped ones.
		List<SkillItem> allSkillItem = SkillItemMgr.GetAllSkillItem();
		for (int k = 0; k < allSkillItem.Count; k++)
		{
			if (!allSkillItem[k].HasUnlocked() || !allSkillItem[k].IsEnabled())
			{
				string lockedSkillName = allSkillItem[k].GetType().Name;
				for (int l = 0; l < skills.Length; l++)
				{
					if (skills[l].ItemClassName == lockedSkillName)
					{
						skills[l].ItemClassName = string.Empty;
						break;
					}
				}
			}
		}
		List<ArcadeLevelRewardConf.ItemRewardConf> readySkills = new List<ArcadeLevelRewardConf.ItemRewardConf>();
		for (int m = 0; m < skills.Length; m++)
		{
			if (!string.IsNullOrEmpty(skills[m].ItemClassName))
			{
				readySkills.Add(skills[m]);
			}
		}
		int rewardPrepareCound = GetRewardPrepareCound();
		// With fewer skills left than choices, only those left are offered.
		if (readySkills.Count < rewardPrepareCound)
		{
			rewardPrepareCound = readySkills.Count;
		}
		string[] pickedSkillNames = new string[rewardPrepareCound];
		for (int n = 0; n < rewardPrepareCound; n++)
		{
			// The weights are rebuilt each round from the skills still left; a newly unlocked
			// skill is weighted 100 times, so a base weight of 10 becomes 1000.
			int[] weights = new int[readySkills.Count];
			for (int i = 0; i < readySkills.Count; i++)
			{
				weights[i] = readySkills[i].RandomWeight;
				if (UpgradeAbleItem.IsNewUnlockedItem(readySkills[i].ItemClassName))
				{
					weights[i] = 100 * weights[i];
					Debug.Log("new item:" + readySkills[i].ItemClassName);
				}
			}
			int index = RandomUtil.RandomIdxUseWeight(weights);
			pickedSkillNames[n] = readySkills[index].ItemClassName;
			readySkills.RemoveAt(index);
		}
		Item[] items = new Item[rewardPrepareCound];
		for (int i = 0; i < pickedSkillNames.Length; i++)
		{
			items[i] = DevCtrl.GetSkillItemByNameString(pickedSkillNames[i]);
		}
		return items;
	}

	/// <summary>
	/// Builds the ability offer by turning each configured ability into the item for its next step:
	/// level 1 if the player lacks it, or the next level if it is in use. Maxed or excluded entries
	/// are blanked, and special abilities tied to the equipment are then added.
	/// </summary>
	public Item[] GetAbilityCategoryItems()
	{
		ArcadeLevelRewardConf levelRewardConf = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetLevelRewardConf(LevelNumber);
		// Copies, so that the names rewritten below never alter the shared config that the next
		// offer of this level reads again.
		ArcadeLevelRewardConf.ItemRewardConf[] abilities = new ArcadeLevelRewardConf.ItemRewardConf[levelRewardConf.Abilities.Length];
		for (int i = 0; i < abilities.Length; i++)
		{
			abilities[i] = levelRewardConf.Abilities[i].Clone();
		}
		// Engineer has DefenseBall swapped for LightningStrike at double weight. This edit goes
		// into the copied entries, which the lookups and filtering below also read.
		if (Charactor == ECharactor.Engineer)
		{
			for (int i = 0; i < abilities.Length; i++)
			{
				if (abilities[i].ItemClassName == "DefenseBall")
				{
					abilities[i].ItemClassName = "LightningStrike";
					abilities[i].RandomWeight *= 2;
				}
			}
		}
		// AbilityRelationMgr is initialised here before its first-level and next-level lookups
		// below.
		AbilityRelationMgr.Init();
		for (int j = 0; j < abilities.Length; j++)
		{
			// Looks up whether the player already uses this ability, which decides between the
			// first-level lookup and the next-level one.
			Ability usingAbility = MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.GetUsingByName(abilities[j].ItemClassName);
			if (usingAbility == null)
			{
				// For an unused ability, each "Ability" in the first-level name becomes "AI" to
				// form the item name; a locked or disabled item blanks the entry.
				string firstLvNameByAbilityName = AbilityRelationMgr.GetFirstLvNameByAbilityName(abilities[j].ItemClassName);
				if (!string.IsNullOrEmpty(firstLvNameByAbilityName))
				{
					AbilityItem abilityItemByNameString = DevCtrl.GetAbilityItemByNameString(firstLvNameByAbilityName.Replace("Ability", "AI"));
					if (abilityItemByNameString != null)
					{
						if (!abilityItemByNameString.HasUnlocked() || !abilityItemByNameString.IsEnabled())
						{
							abilities[j].ItemClassName = string.Empty;
							continue;
						}
						string firstLvItemName = firstLvNameByAbilityName.Replace("Ability", "AI");
						abilities[j].ItemClassName = firstLvItemName;
						// The Barbarrian is never offered AIMaxHPLv1, and the Thug is never
						// offered AISkillCDLv1.
						if (Charactor == ECharactor.Barbarrian && firstLvItemName == "AIMaxHPLv1")
						{
							abilities[j].ItemClassName = string.Empty;
						}
						if (Charactor == ECharactor.Thug && firstLvItemName == "AISkillCDLv1")
						{
							abilities[j].ItemClassName = string.Empty;
						}
					}
				}
				continue;
			}
			// For an ability already in use, an empty next-level name means it is at its top
			// level, so the entry is blanked; otherwise it is replaced by the next level's item
			// name.
			string nextLvNameByAbilityName = AbilityRelationMgr.GetNextLvNameByAbilityName(usingAbility.GetType().Name);
			if (string.IsNullOrEmpty(nextLvNameByAbilityName))
			{
				abilities[j].ItemClassName = string.Empty;
				continue;
			}
			string nextLvItemName = nextLvNameByAbilityName.Replace("Ability", "AI");
			abilities[j].ItemClassName = nextLvItemName;
		}
		List<ArcadeLevelRewardConf.ItemRewardConf> readyAbilities = new List<ArcadeLevelRewardConf.ItemRewardConf>();
		for (int k = 0; k < abilities.Length; k++)
		{
			if (!string.IsNullOrEmpty(abilities[k].ItemClassName))
			{
				readyAbilities.Add(abilities[k]);
			}
		}
		// Special abilities are added after filtering, so they skip the level-config and unlock
		// checks above and depend only on their own conditions.
		FillSpAbilityToPool(readyAbilities);
		string readyAbilityNames = string.Empty;
		for (int l = 0; l < readyAbilities.Count; l++)
		{
			readyAbilityNames = readyAbilityNames + readyAbilities[l].ItemClassName + ", ";
		}
		Debug.Log("ready abilities = " + readyAbilityNames);
		int rewardPrepareCound = GetRewardPrepareCound();
		string[] pickedAbilityNames = new string[rewardPrepareCound];
		// Drawn without replacement like the guns. A newly unlocked ability counts 100 times its
		// weight, so an added special at 2000 would weigh 200000.
		for (int m = 0; m < rewardPrepareCound; m++)
		{
			int[] weights = new int[readyAbilities.Count];
			for (int n = 0; n < readyAbilities.Count; n++)
			{
				weights[n] = readyAbilities[n].RandomWeight;
				if (UpgradeAbleItem.IsNewUnlockedItem(readyAbilities[n].ItemClassName))
				{
					weights[n] = 100 * weights[n];
				}
			}
			int index = RandomUtil.RandomIdxUseWeight(weights);
			pickedAbilityNames[m] = readyAbilities[index].ItemClassName;
			readyAbilities.RemoveAt(index);
		}
		Item[] items = new Item[rewardPrepareCound];
		for (int i = 0; i < pickedAbilityNames.Length; i++)
		{
			items[i] = DevCtrl.GetAbilityItemByNameString(pickedAbilityNames[i]);
		}
		return items;
	}

	/// <summary>
	/// Adds special ability entries to the pool. Each one needs its item to exist and be unlocked,
	/// a minimum level, a matching gun or skill equipped, and the ability not already in use.
	/// </summary>
	public void FillSpAbilityToPool(List<ArcadeLevelRewardConf.ItemRewardConf> readyConfList)
	{
		AbilityItem abilityItemByNameString = DevCtrl.GetAbilityItemByNameString("AISilverBulletLv1");
		// Silver bullet: level 8 or later, a WIRifleGun in either slot, and SilverBulletLv1 in
		// state NotUsing; weight 2000.
		if (abilityItemByNameString != null && abilityItemByNameString.HasUnlocked() && LevelNumber >= 8 && ((MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WIRifleGun") || (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WIRifleGun")) && MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SilverBulletLv1.State == Ability.EState.NotUsing)
		{
			ArcadeLevelRewardConf.ItemRewardConf itemRewardConf = new ArcadeLevelRewardConf.ItemRewardConf();
			itemRewardConf.ItemClassName = "AISilverBulletLv1";
			itemRewardConf.RandomWeight = 2000;
			readyConfList.Add(itemRewardConf);
		}
		abilityItemByNameString = DevCtrl.GetAbilityItemByNameString("AIMachinegunCmpntLv1");
		// The next four entries each follow the same pattern with their own minimum level and
		// weight; for example, the machine-gun part needs level 4 or later and a WIMachineGun
		// equipped, and weighs 1600.
		if (abilityItemByNameString != null && abilityItemByNameString.HasUnlocked() && LevelNumber >= 4 && ((MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WIMachineGun") || (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WIMachineGun")) && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MachinegunCmpntLv1.IsUsing())
		{
			ArcadeLevelRewardConf.ItemRewardConf itemRewardConf = new ArcadeLevelRewardConf.ItemRewardConf();
			itemRewardConf.ItemClassName = "AIMachinegunCmpntLv1";
			itemRewardConf.RandomWeight = 1600;
			readyConfList.Add(itemRewardConf);
		}
		abilityItemByNameString = DevCtrl.GetAbilityItemByNameString("AITriCrossbowLv1");
		if (abilityItemByNameString != null && abilityItemByNameString.HasUnlocked() && LevelNumber >= 4 && ((MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WICrossbow") || (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WICrossbow")) && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.TriCrossbowLv1.IsUsing())
		{
			ArcadeLevelRewardConf.ItemRewardConf itemRewardConf = new ArcadeLevelRewardConf.ItemRewardConf();
			itemRewardConf.ItemClassName = "AITriCrossbowLv1";
			itemRewardConf.RandomWeight = 1600;
			readyConfList.Add(itemRewardConf);
		}
		abilityItemByNameString = DevCtrl.GetAbilityItemByNameString("AIFlareShockLv1");
		if (abilityItemByNameString != null && abilityItemByNameString.HasUnlocked() && LevelNumber >= 3 && ((MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item.GetType().Name == "SIFlashLight") || (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item.GetType().Name == "SIFlashLight")) && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.FlareShockLv1.IsUsing())
		{
			ArcadeLevelRewardConf.ItemRewardConf itemRewardConf = new ArcadeLevelRewardConf.ItemRewardConf();
			itemRewardConf.ItemClassName = "AIFlareShockLv1";
			itemRewardConf.RandomWeight = 1600;
			readyConfList.Add(itemRewardConf);
		}
		abilityItemByNameString = DevCtrl.GetAbilityItemByNameString("AIBackLightDamageLv1");
		if (abilityItemByNameString != null && abilityItemByNameString.HasUnlocked() && LevelNumber >= 3 && ((MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item.GetType().Name == "SIBackLight") || (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item.GetType().Name == "SIBackLight")) && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.BackLightDamageLv1.IsUsing())
		{
			ArcadeLevelRewardConf.ItemRewardConf itemRewardConf = new ArcadeLevelRewardConf.ItemRewardConf();
			itemRewardConf.ItemClassName = "AIBackLightDamageLv1";
			itemRewardConf.RandomWeight = 1600;
			readyConfList.Add(itemRewardConf);
		}
		abilityItemByNameString = DevCtrl.GetAbilityItemByNameString("AIShadowAutoAimLv1");
		if (abilityItemByNameString != null && abilityItemByNameString.HasUnlocked() && LevelNumber >= 4 && ((MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item.GetType().Name == "SIShadowGun") || (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item != null && MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item.GetType().Name == "SIShadowGun")) && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.ShadowAutoAimLv1.IsUsing())
		{
			ArcadeLevelRewardConf.ItemRewardConf itemRewardConf = new ArcadeLevelRewardConf.ItemRewardConf();
			itemRewardConf.ItemClassName = "AIShadowAutoAimLv1";
			itemRewardConf.RandomWeight = 2000;
			readyConfList.Add(itemRewardConf);
		}
		abilityItemByNameString = DevCtrl.GetAbilityItemByNameString("AIGunFireLv1");
		// Gun fire needs level 6 or later and both slots filled with guns whose fire type is not
		// None. One empty slot or one gun with type None keeps it out.
		if (abilityItemByNameString != null && abilityItemByNameString.HasUnlocked() && LevelNumber >= 6 && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.GunFireLv1.IsUsing())
		{
			bool bothGunsCanFire = true;
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0 == null || MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1 == null)
			{
				bothGunsCanFire = false;
			}
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0 != null && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0.GunFireType == Gun.EGunFireType.None)
			{
				bothGunsCanFire = false;
			}
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1 != null && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1.GunFireType == Gun.EGunFireType.None)
			{
				bothGunsCanFire = false;
			}
			if (bothGunsCanFire)
			{
				ArcadeLevelRewardConf.ItemRewardConf itemRewardConf = new ArcadeLevelRewardConf.ItemRewardConf();
				itemRewardConf.ItemClassName = "AIGunFireLv1";
				itemRewardConf.RandomWeight = 2000;
				readyConfList.Add(itemRewardConf);
			}
		}
	}

	public void SetDifficulty(EDifficulty diff)
	{
		Difficulty = diff;
	}

	/// <summary>
	/// Cost to unlock a character, taken from one of two tables chosen by ADUtil.IsUsingAD.
	/// Soldier, Hunk and Hunter fall to the default and cost 0.
	/// </summary>
	public static int GetCostOfCharactor(ECharactor chosen)
	{
		if (ADUtil.IsUsingAD())
		{
			switch (chosen)
			{
			case ECharactor.Gambler:
				return 800;
			case ECharactor.Barbarrian:
				return 2500;
			case ECharactor.Passerby:
				return 1;
			case ECharactor.Hacker:
				return 800;
			case ECharactor.Thug:
				return 2000;
			case ECharactor.Destroyer:
				return 4000;
			case ECharactor.Engineer:
				return 1000;
			default:
				return 0;
			}
		}
		// Without ads, Barbarrian, Thug, Destroyer and Engineer cost less; for example, Destroyer
		// costs 2000 here and 4000 with ads.
		switch (chosen)
		{
		case ECharactor.Gambler:
			return 800;
		case ECharactor.Barbarrian:
			return 1200;
		case ECharactor.Passerby:
			return 1;
		case ECharactor.Hacker:
			return 800;
		case ECharactor.Thug:
			return 800;
		case ECharactor.Destroyer:
			return 2000;
		case ECharactor.Engineer:
			return 800;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Stores the character and applies its start effects right away, so it has to be called while
	/// the player and UI singletons exist.
	/// </summary>
	public void SetCharactor(ECharactor chosen)
	{
		Charactor = chosen;
		if (Charactor == ECharactor.Hunk)
		{
			// The Hunk gets two MaxHPPlus calls but only one restore. Both restore fields are set,
			// so StartArcade's later copy keeps the 1, and Endless mode receives the same count.
			MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHPPlus();
			MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHPPlus();
			MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshHPAsGameStart();
			RestoreCanUseCnt = 1;
			_restoreCanUseRuntime = 1;
			if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
			{
				MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.SetRestoreCnt(1);
			}
		}
		else if (Charactor == ECharactor.Barbarrian)
		{
			// The Barbarrian and the Passerby set both maximum and current HP directly, to 2 and
			// 1, and then refresh the HP display.
			MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP = 2;
			MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP = 2;
			MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshHPAsGameStart();
		}
		else if (Charactor == ECharactor.Passerby)
		{
			MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP = 1;
			MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP = 1;
			MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshHPAsGameStart();
		}
		else if (Charactor == ECharactor.Hacker)
		{
			// The Hacker starts with abilities applied at once: 3 from the Endless mode source, or
			// in arcade from GetAbilityCategoryItems, which still returns 3 because
			// _hackerAbilityAtBegin is true until the line after.
			if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
			{
				Item[] abilityCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetAbilityCategoryItems(3);
				for (int i = 0; i < abilityCategoryItems.Length; i++)
				{
					abilityCategoryItems[i].RunEffect();
				}
				_hackerAbilityAtBegin = false;
			}
			else
			{
				Item[] hackerItems = GetAbilityCategoryItems();
				for (int j = 0; j < hackerItems.Length; j++)
				{
					hackerItems[j].RunEffect();
				}
				_hackerAbilityAtBegin = false;
			}
		}
		else if (Charactor == ECharactor.Engineer)
		{
			// The Engineer starts with the LightningStrike level 1 effect; GetAbilityCategoryItems
			// also swaps its DefenseBall entries for LightningStrike.
			new AILightningStrikeLv1().RunEffect();
		}
	}
}
