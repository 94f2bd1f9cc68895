/*
 * Builds the waves of one arcade level and reacts to its wave events. PrepareLevel either fills a
 * single boss wave, chosen from the two guns the player holds, or fills each empty wave slot. A
 * normal slot is generated: pick enemy types from the level's pick conf by weight, size the wave's
 * time from level and difficulty, fill that time with enemies whose death durations fit, schedule
 * their spawn times, and hand the list to a template wave's EnemySpawnerComputerStyle01. The other
 * overrides show level and wave tips, pass level end to the arcade mode, and at each wave may
 * restore one HP and choose the battle music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArcadeLevelCtrl : LevelCtrl
{
	public enum EWaveFillType
	{
		Manual,
		Computer
	}

	public enum ESubWaveEffectType
	{
		Linar,
		TheSame
	}

	/// <summary>
	/// One scheduled enemy of a generated wave. TimeStartAt is when it should start being fought
	/// and BoxStartAt is when it spawns, both in seconds from wave start.
	/// </summary>
	public class ComputerEnemyPick
	{
		public EnemyTypeList.EnemyRuntimeData RuntimeData;

		public ArcadeLevelPickConf.EnemyPickRow PickRow;

		public float FreeTimeDuration;

		public float TimeStartAt;

		public float BoxStartAt;
	}

	public ArcadeLevelPickConf APC;

	public int Level = 1;

	/// <summary>
	/// When set, FillWaves logs the pool, the picked types, the durations and the final schedule.
	/// </summary>
	public bool DevDebug = true;

	/// <summary>
	/// Fills every null slot of Waves for the current Level. Slots that already hold a wave are
	/// kept.
	/// </summary>
	public void FillWaves()
	{
		// A tutorial level uses only the first slot and ignores the rest, so Waves needs at least
		// one slot here.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.IsTutorial)
		{
			WaveCtrl tutorialWaveCtrlClone = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetTutorialWaveCtrlClone(Level, 1, transform);
			if (tutorialWaveCtrlClone != null)
			{
				Waves[0] = tutorialWaveCtrlClone;
			}
			else
			{
				Debug.LogError("bad clone tutorial wave");
			}
			return;
		}
		// Stores the level's pick conf in APC as well as in the local used below. All waves of the
		// level share this one conf.
		ArcadeLevelPickConf arcadeLevelPickConf = (APC = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetPickConf(Level));
		for (int i = 0; i < Waves.Length; i++)
		{
			if (Waves[i] != null)
			{
				continue;
			}
			switch (EWaveFillType.Computer)
			{
			case EWaveFillType.Manual:
			{
				WaveCtrl randomWaveCtrlClone = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetRandomWaveCtrlClone(Level, i + 1, transform);
				if (randomWaveCtrlClone != null)
				{
					Waves[i] = randomWaveCtrlClone;
				}
				else
				{
					Debug.LogError("bad clone random wave");
				}
				break;
			}
			case EWaveFillType.Computer:
			{
				if (arcadeLevelPickConf == null)
				{
					Debug.LogError("bad ArcadeLevelPickConf, can not find:" + Level);
					// Returning here leaves this slot and every later slot null.
					return;
				}
				// The int overload of Random.Range excludes its maximum, hence the +1. The count
				// is then capped at the pool size so each picked type is distinct.
				int typeCount = UnityEngine.Random.Range(arcadeLevelPickConf.PickMinTypes, arcadeLevelPickConf.PickMaxTypes + 1);
				if (typeCount > arcadeLevelPickConf.EnemyPool.Length)
				{
					typeCount = arcadeLevelPickConf.EnemyPool.Length;
				}
				ArcadeLevelPickConf.EnemyPickRow[] pickedRows = new ArcadeLevelPickConf.EnemyPickRow[typeCount];
				int pickedCount = 0;
				// Each round builds the list of pool rows not yet in pickedRows, with their
				// RandomWeight values, and draws one of them by weight, so no row is picked twice.
				for (int j = 0; j < typeCount; j++)
				{
					int candidateCount = arcadeLevelPickConf.EnemyPool.Length - pickedCount;
					if (candidateCount <= 0)
					{
						break;
					}
					int[] candidateWeights = new int[candidateCount];
					ArcadeLevelPickConf.EnemyPickRow[] candidateRows = new ArcadeLevelPickConf.EnemyPickRow[candidateCount];
					int addedCount = 0;
					int[] addedPoolIdxs = new int[arcadeLevelPickConf.EnemyPool.Length];
					for (int k = 0; k < addedPoolIdxs.Length; k++)
					{
						addedPoolIdxs[k] = -1;
					}
					for (int l = 0; l < arcadeLevelPickConf.EnemyPool.Length; l++)
					{
						bool alreadyTaken = false;
						// pickedRows is filled from the front, so the first null slot ends the
						// rows picked so far.
						for (int m = 0; m < pickedRows.Length && pickedRows[m] != null; m++)
						{
							if (pickedRows[m] == arcadeLevelPickConf.EnemyPool[l])
							{
								alreadyTaken = true;
								break;
							}
						}
						// addedPoolIdxs holds the pool indexes already added this round. A -1 marks the
						// end of the used part.
						for (int n = 0; n < addedPoolIdxs.Length; n++)
						{
							if (addedPoolIdxs[n] == l)
							{
								alreadyTaken = true;
								break;
							}
							if (addedPoolIdxs[n] == -1)
							{
								break;
							}
						}
						if (!alreadyTaken)
						{
							candidateRows[addedCount] = arcadeLevelPickConf.EnemyPool[l];
							candidateWeights[addedCount] = arcadeLevelPickConf.EnemyPool[l].RandomWeight;
							addedPoolIdxs[addedCount] = l;
							addedCount++;
						}
					}
					// The index refers to candidateRows and candidateWeights, which share the same
					// order.
					int pickedIdx = RandomUtil.RandomIdxUseWeight(candidateWeights);
					pickedRows[pickedCount] = candidateRows[pickedIdx];
					pickedCount++;
				}
				if (DevDebug)
				{
					string pickedNames = string.Empty;
					for (int j = 0; j < pickedRows.Length; j++)
					{
						pickedNames = pickedNames + pickedRows[j].EnemyWrap.name + ", ";
					}
					Debug.Log("RealPicked : " + pickedNames);
				}
				EnemyTypeList.EnemyRuntimeData[] pickedRuntimeData = new EnemyTypeList.EnemyRuntimeData[typeCount];
				for (int j = 0; j < pickedRows.Length; j++)
				{
					EnemyTypeList.EnemyRuntimeData runtimeDataByWrapName = MonoSingleton<GamePlayCtrl>.Instance.EnemyList.GetRuntimeDataByWrapName(pickedRows[j].EnemyWrap.gameObject.name);
					if (runtimeDataByWrapName == null)
					{
						Debug.LogError("can not find enemy runtime data:" + pickedRows[j].EnemyWrap.gameObject.name);
						// A missing runtime entry leaves the remaining pickedRuntimeData slots null.
						break;
					}
					pickedRuntimeData[j] = runtimeDataByWrapName;
				}
				// Default duration for difficulties not handled below, and for Normal levels above
				// 13: four seconds per level plus 18 to 36 seconds.
				float waveDuration = Level * 4 + UnityEngine.Random.Range(18f, 36f);
				if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
				{
					// Normal levels 1 to 7 grow by 3.2 s per level from a base of 22 s. For
					// example, level 3 gives 22 + 9.6 + 7 = 38.6 s and level 5 gives 38 s. Levels
					// 9 to 11 give 46, 52 and 58 s.
					if (Level <= 7)
					{
						waveDuration = 22f + Level * 3.2f;
						if (Level == 3)
						{
							waveDuration += 7f;
						}
						else if (Level == 6)
						{
							waveDuration += 10f;
						}
					}
					else if (Level == 8)
					{
						waveDuration = 70f;
					}
					else if (Level >= 9 && Level < 12)
					{
						waveDuration = 40f + (Level - 8) * 6f;
					}
					else if (Level == 12)
					{
						waveDuration = 40f;
					}
					else if (Level == 13)
					{
						waveDuration = 80f;
					}
				}
				else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
				{
					// Hard waves last 18 to 42 s plus one second per level, except for the fixed
					// lengths of the levels below.
					waveDuration = UnityEngine.Random.Range(18f, 42f) + Level;
					if (Level == 6)
					{
						waveDuration = 45f;
					}
					else if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.HugeHardWave1Level)
					{
						waveDuration = 65f;
					}
					else if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.HugeHardWave2Level)
					{
						waveDuration = 80f;
					}
					else if (Level == 16)
					{
						waveDuration = 65f;
					}
				}
				int currentDifficulty = arcadeLevelPickConf.Difficulty;
				// Waves before the last are shorter and easier. With three waves and values of 50
				// s and difficulty 40, wave 0 gets 50 - 0.6 × 50 = 20 s and difficulty 12, wave 1
				// gets 35 s and difficulty 26, and the last wave keeps 50 s and 40.
				if (i < Waves.Length - 1)
				{
					if (Waves.Length == 3)
					{
						waveDuration -= (Waves.Length - 1 - i) * 0.3f * waveDuration;
						currentDifficulty = (int)(arcadeLevelPickConf.Difficulty - (Waves.Length - 1 - i) * 0.35f * arcadeLevelPickConf.Difficulty);
					}
					else
					{
						// For any other count each step back removes 40% of the duration, and the
						// difficulty is halved for every wave but the last, whatever its index.
						waveDuration -= (Waves.Length - 1 - i) * 0.4f * waveDuration;
						currentDifficulty = (int)(arcadeLevelPickConf.Difficulty - 0.5f * arcadeLevelPickConf.Difficulty);
					}
				}
				// Floors the duration at 18 s. This also catches a negative result when many waves
				// shrink the early ones by 40% per step.
				if (waveDuration < 18f)
				{
					waveDuration = 18f;
				}
				if (currentDifficulty <= 0)
				{
					currentDifficulty = 1;
				}
				// Difficulty 50 on a 40 s wave gives 0.44 × 40 = 17.6 s of idle time, which leaves
				// 22.4 s for enemies to be killed in.
				float freeTimeDuration = GetFreeTimePercentByDifficulty(currentDifficulty) * waveDuration;
				// Each wave scales its own copy of the assumed DPS, so the shared pick conf keeps its
				// value for the next wave.
				float guessDPS = arcadeLevelPickConf.GuessDPS;
				// While the MilkLv1 ability is in use and has not yet given its token award, the
				// wave is replaced by a fixed-length wave of the milk conf's first enemy, with
				// that conf's difficulty and DPS.
				if (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.IsUsing() && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.HasTokenAward())
				{
					ArcadeLevelPickConf milkPickConf = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetMilkPickConf();
					currentDifficulty = milkPickConf.Difficulty;
					// The milk conf's assumed DPS replaces this wave's copy and is scaled below.
					guessDPS = milkPickConf.GuessDPS;
					if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
					{
						waveDuration = 50f;
					}
					else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
					{
						waveDuration = 60f;
					}
					pickedRows = new ArcadeLevelPickConf.EnemyPickRow[1];
					pickedRows[0] = milkPickConf.EnemyPool[0];
					pickedRuntimeData = new EnemyTypeList.EnemyRuntimeData[1];
					pickedRuntimeData[0] = MonoSingleton<GamePlayCtrl>.Instance.EnemyList.GetRuntimeDataByWrapName(pickedRows[0].EnemyWrap.gameObject.name);
				}
				// Assumes the player deals 90% of the configured DPS, so each enemy's death
				// duration comes out longer.
				guessDPS *= 0.9f;
				// PlayTimes counts the current run, so one is taken off to get the earlier plays,
				// floored at zero.
				int priorPlays = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
				priorPlays--;
				if (priorPlays < 0)
				{
					priorPlays = 0;
				}
				int lv13Arrivals = GameStatistic.GetStatNumber(GameStatistic.EItem.NLv13ArriveCnt);
				if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal && lv13Arrivals == 0 && priorPlays < 10)
				{
					// Normal players who never reached level 13 and have fewer than 10 earlier
					// plays get a lower assumed DPS. With 3 earlier plays the cut is 21%, so 360
					// becomes 284.4.
					float beginnerReduce = 0.03f * (10 - priorPlays);
					guessDPS -= beginnerReduce * guessDPS;
					Debug.Log("beginner reduce = " + beginnerReduce * guessDPS);
				}
				if (Level > 4 && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Thug)
				{
					guessDPS += 160f;
				}
				if (DevDebug)
				{
					Debug.Log("开始计算敌方情况, Level " + Level);
					Debug.Log("Difficulty=" + arcadeLevelPickConf.Difficulty + ", GuessDPS=" + guessDPS);
					string poolNames = string.Empty;
					for (int j = 0; j < arcadeLevelPickConf.EnemyPool.Length; j++)
					{
						poolNames = poolNames + arcadeLevelPickConf.EnemyPool[j].EnemyWrap.name + ", ";
					}
					Debug.Log("ToPick : " + poolNames);
					Debug.Log("PickCount : " + typeCount);
					Debug.Log("Wave Duration : " + waveDuration + ", currentDifficulty:" + currentDifficulty + ", freeTimeDuration:" + freeTimeDuration);
				}
				for (int j = 0; j < pickedRows.Length; j++)
				{
					// Draws a fresh spawn weight for each picked row within its inclusive range.
					// This writes to the rows stored in the shared pick conf.
					pickedRows[j].SpawnRandomWeightResult = UnityEngine.Random.Range(pickedRows[j].SpawnRandomWeightMin, pickedRows[j].SpawnRandomWeightMax + 1);
				}
				List<ComputerEnemyPick> enemyPicks = new List<ComputerEnemyPick>();
				float filledDuration = 0f;
				// Adds enemies by weight until no type's death duration fits in the time still
				// free. The free-time share stays reserved at the end of that budget.
				while (filledDuration <= waveDuration - freeTimeDuration)
				{
					List<ComputerEnemyPick> fittingPicks = new List<ComputerEnemyPick>();
					for (int j = 0; j < pickedRows.Length; j++)
					{
						if (filledDuration + pickedRuntimeData[j].GetDeathDuration(guessDPS) + freeTimeDuration > waveDuration)
						{
							Debug.Log("over duation: " + pickedRuntimeData[j].WrapGOName);
							continue;
						}
						ComputerEnemyPick computerEnemyPick = new ComputerEnemyPick();
						computerEnemyPick.RuntimeData = pickedRuntimeData[j];
						computerEnemyPick.PickRow = pickedRows[j];
						fittingPicks.Add(computerEnemyPick);
					}
					// Nothing fits any more, even though the loop condition still holds.
					if (fittingPicks.Count == 0)
					{
						break;
					}
					int[] fittingWeights = new int[fittingPicks.Count];
					for (int j = 0; j < fittingPicks.Count; j++)
					{
						fittingWeights[j] = fittingPicks[j].PickRow.SpawnRandomWeightResult;
					}
					int pickedIdx = RandomUtil.RandomIdxUseWeight(fittingWeights);
					enemyPicks.Add(fittingPicks[pickedIdx]);
					filledDuration += fittingPicks[pickedIdx].RuntimeData.GetDeathDuration(guessDPS);
				}
				if (DevDebug)
				{
					Debug.Log("filledDuration : " + filledDuration + ", filledEnemyCount = " + enemyPicks.Count);
				}
				int freeTimeSplitMode = 0;
				List<float> freeTimeGaps = new List<float>();
				if (freeTimeSplitMode == 0)
				{
					// Splits the idle time evenly into a gap before each enemy.
					for (int j = 0; j < enemyPicks.Count; j++)
					{
						freeTimeGaps.Add(freeTimeDuration / enemyPicks.Count);
					}
					if (DevDebug)
					{
						Debug.Log("free time space : " + freeTimeDuration / enemyPicks.Count);
					}
				}
				float timeCursor = 0f;
				// Chains the enemies one after another. With an idle time of 6 s, three enemies
				// and death durations of 4, 5 and 3 s, each gap is 2 s and the start times are 2,
				// 8 and 15 s.
				for (int j = 0; j < enemyPicks.Count; j++)
				{
					enemyPicks[j].TimeStartAt = timeCursor + freeTimeGaps[j];
					timeCursor += freeTimeGaps[j] + enemyPicks[j].RuntimeData.GetDeathDuration(guessDPS);
				}
				// Each enemy spawns its no-act duration before it is due to be fought, clamped at
				// zero. The first enemy gets exactly that time, and later ones get a random time
				// between that point and TimeStartAt.
				for (int j = 0; j < enemyPicks.Count; j++)
				{
					float noActDuration = enemyPicks[j].RuntimeData.GetNoActDuration(guessDPS);
					if (j == 0)
					{
						if (noActDuration > enemyPicks[j].TimeStartAt)
						{
							enemyPicks[j].BoxStartAt = 0f;
						}
						else
						{
							enemyPicks[j].BoxStartAt = enemyPicks[j].TimeStartAt - noActDuration;
						}
						continue;
					}
					float boxStartMin = 0f;
					float boxStartMax = enemyPicks[j].TimeStartAt;
					if (noActDuration > enemyPicks[j].TimeStartAt)
					{
						boxStartMin = 0f;
					}
					else
					{
						boxStartMin = enemyPicks[j].TimeStartAt - noActDuration;
					}
					// Pulls the latest spawn back to waveDuration minus TouchPlayerDuration, so
					// the enemy would reach the player no later than the end of the wave.
					if (enemyPicks[j].TimeStartAt + enemyPicks[j].RuntimeData.TouchPlayerDuration > waveDuration)
					{
						boxStartMax = enemyPicks[j].TimeStartAt - (enemyPicks[j].TimeStartAt + enemyPicks[j].RuntimeData.TouchPlayerDuration - waveDuration);
					}
					// When the window is inverted, it is replaced by a 0.1 s window starting at
					// the earliest time.
					if (boxStartMax < boxStartMin)
					{
						boxStartMax = boxStartMin + 0.1f;
					}
					enemyPicks[j].BoxStartAt = UnityEngine.Random.Range(boxStartMin, boxStartMax);
				}
				if (DevDebug)
				{
					string enemyNames = string.Empty;
					for (int j = 0; j < enemyPicks.Count; j++)
					{
						enemyNames = enemyNames + enemyPicks[j].RuntimeData.WrapGOName + "(" + enemyPicks[j].BoxStartAt + ", " + enemyPicks[j].TimeStartAt + "), ";
					}
					Debug.Log("enemies:  " + enemyNames);
				}
				// If no template is available, break only leaves the switch, so this slot stays
				// null and the next slot is still filled.
				WaveCtrl computerWaveCtrlFromTemplate = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetComputerWaveCtrlFromTemplate(transform);
				if (computerWaveCtrlFromTemplate == null)
				{
					break;
				}
				// The whole schedule is handed to the spawner of the template's first step.
				computerWaveCtrlFromTemplate.Steps[0].Spawner.GetComponent<EnemySpawnerComputerStyle01>().InitSetFromLevelCtrl(enemyPicks);
				Waves[i] = computerWaveCtrlFromTemplate;
				break;
			}
			}
		}
	}

	/// <summary>
	/// Maps a difficulty to the share of the wave spent idle. It falls linearly from 0.66 toward
	/// 0.22 as difficulty goes to 100, so 50 gives 0.66 - 0.44 × 0.5 = 0.44. Difficulty 1 returns
	/// 0.66 exactly, not 0.6556 from the formula.
	/// </summary>
	public float GetFreeTimePercentByDifficulty(int difficulty)
	{
		float minPercent = 0.22f;
		float maxPercent = 0.66f;
		if (difficulty == 100)
		{
			return minPercent;
		}
		if (difficulty == 1)
		{
			return maxPercent;
		}
		return maxPercent - (maxPercent - minPercent) * (difficulty / 100f);
	}

	public void FillBossWave()
	{
		// Replaces any existing waves with a single slot for the boss.
		Waves = new WaveCtrl[1];
		string bossName = string.Empty;
		if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Boss1Level || Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.BossHard1Level)
		{
			// If the player still has a free gun slot, the boss is always Lizard. Otherwise both
			// slots are read and matched by type name against the three gun groups below.
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() >= 0)
			{
				bossName = "Lizard";
			}
			else
			{
				bool holdsLizardGun = false;
				bool holdsWolfKingGun = false;
				bool holdsMillipedeGun = false;
				bool holdsBazuka = false;
				// WIBazukaGun is also in the millipede group, so holding it always sets
				// holdsMillipedeGun as well.
				string[] lizardGuns = new string[4] { "WIAssaultRifleGun", "WIMachineGun", "WISuperHeavyMachinegun", "WICrossbow" };
				string[] wolfKingGuns = new string[3] { "WIShotGun", "WISniperGun", "WITriCrossbow" };
				string[] millipedeGuns = new string[5] { "WIBazukaGun", "WILandMine", "WIFlameGun", "WILaserGun", "WILaserMachineGun" };
				if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WIBazukaGun" || MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WIBazukaGun")
				{
					holdsBazuka = true;
				}
				for (int i = 0; i < lizardGuns.Length; i++)
				{
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == lizardGuns[i])
					{
						holdsLizardGun = true;
						break;
					}
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == lizardGuns[i])
					{
						holdsLizardGun = true;
						break;
					}
				}
				for (int j = 0; j < wolfKingGuns.Length; j++)
				{
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == wolfKingGuns[j])
					{
						holdsWolfKingGun = true;
						break;
					}
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == wolfKingGuns[j])
					{
						holdsWolfKingGun = true;
						break;
					}
				}
				for (int k = 0; k < millipedeGuns.Length; k++)
				{
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == millipedeGuns[k])
					{
						holdsMillipedeGun = true;
						break;
					}
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == millipedeGuns[k])
					{
						holdsMillipedeGun = true;
						break;
					}
				}
				// A gun from one group only selects that group's boss. Mixed holdings are resolved
				// by the branches that follow, and holding none of the listed guns gives Lizard.
				if (holdsLizardGun && !holdsWolfKingGun && !holdsMillipedeGun)
				{
					bossName = "Lizard";
				}
				else if (!holdsLizardGun && holdsWolfKingGun && !holdsMillipedeGun)
				{
					bossName = "WolfKing";
				}
				else if (!holdsLizardGun && !holdsWolfKingGun && holdsMillipedeGun)
				{
					bossName = "Millipede";
				}
				else if (holdsLizardGun && holdsWolfKingGun)
				{
					// Lizard plus WolfKing guns, with or without a millipede gun, give WolfKing
					// when RandomUtil.RandomIdx(1, true) returns 0 and Lizard otherwise.
					bossName = "Lizard";
					if (RandomUtil.RandomIdx(1, true) == 0)
					{
						bossName = "WolfKing";
					}
				}
				else if (holdsLizardGun && holdsMillipedeGun)
				{
					bossName = "Millipede";
				}
				else if (holdsWolfKingGun && holdsMillipedeGun)
				{
					// WolfKing plus millipede guns give Millipede with a bazooka. Otherwise they
					// give WolfKing when RandomUtil.RandomIdx(100) is below 66.
					if (holdsBazuka)
					{
						bossName = "Millipede";
					}
					else
					{
						bossName = "Millipede";
						if (RandomUtil.RandomIdx(100) < 66)
						{
							bossName = "WolfKing";
						}
					}
				}
				else
				{
					bossName = "Lizard";
				}
			}
		}
		else if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Boss2Level || Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.BossHard2Level)
		{
			bossName = "Punk";
		}
		else if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.BossHard3Level)
		{
			bossName = "Chaos";
		}
		// Levels that match none of the boss levels keep the initial name. The slot is only set
		// when a boss wave comes back.
		WaveCtrl bossWaveCtrl = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetBossWaveCtrl(transform, bossName);
		if (bossWaveCtrl != null)
		{
			Waves[0] = bossWaveCtrl;
		}
	}

	public override void PrepareLevel()
	{
		// The boss room is marked as entered right after its wave is filled. Both paths fill Waves
		// before base.PrepareLevel runs.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.ShouldEnterBossRoom())
		{
			FillBossWave();
			MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.SetHasEnteredBossRoom();
		}
		else
		{
			FillWaves();
		}
		base.PrepareLevel();
	}

	public override void DispOnStartLevel()
	{
		MonoSingleton<UICanvas>.Instance.TipLevelStart.ShowLevel(Level);
	}

	public override void DispNextWave()
	{
		base.DispNextWave();
		MonoSingleton<UICanvas>.Instance.TipLevelStart.ShowLevel(Level);
		// The wave number tip appears only when the level has more than one wave.
		if (Waves.Length > 1)
		{
			MonoSingleton<UICanvas>.Instance.TipWaveStart.ShowWave(CurrentIdx + 1);
		}
	}

	public override void OnLevelFinishDo()
	{
		MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.CurrentLevelFinishDo();
	}

	public override void RunNextWaveOther()
	{
		// At each wave start a hurt player has WaveStartRestoreHPRate percent odds of regaining
		// one HP.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.WaveStartRestoreHPRate > 0 && MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP < MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP && RandomUtil.RandomIdx(100) < MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.WaveStartRestoreHPRate)
		{
			MonoSingleton<GamePlayCtrl>.Instance.Player.RestoreHP(1);
			MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.WaveRestoreLv1.PlayHeartEffect();
		}
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
		{
			// The HugeWave track plays only on the huge-wave levels and only when they have more
			// than one wave. Every other case plays BattleNormal.
			if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.HugeWave1Level)
			{
				if (Waves.Length > 1)
				{
					MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("HugeWave", true);
				}
				else
				{
					MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BattleNormal", true);
				}
			}
			else
			{
				MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BattleNormal", true);
			}
		}
		else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.HugeHardWave1Level || Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.HugeHardWave2Level)
			{
				if (Waves.Length > 1)
				{
					MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("HugeWave", true);
				}
				else
				{
					MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BattleNormal", true);
				}
			}
			else
			{
				MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BattleNormal", true);
			}
		}
	}
}
