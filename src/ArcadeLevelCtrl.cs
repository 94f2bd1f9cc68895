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

	public bool DevDebug = true;

	public void FillWaves()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.IsTutorial)
		{
			WaveCtrl tutorialWaveCtrlClone = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetTutorialWaveCtrlClone(Level, 1, base.transform);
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
		ArcadeLevelPickConf arcadeLevelPickConf = (APC = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetPickConf(Level));
		for (int i = 0; i < Waves.Length; i++)
		{
			if (!(Waves[i] == null))
			{
				continue;
			}
			// The switch is fixed to Computer, so the Manual branch is never reached.
			switch (EWaveFillType.Computer)
			{
			case EWaveFillType.Manual:
			{
				WaveCtrl randomWaveCtrlClone = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetRandomWaveCtrlClone(Level, i + 1, base.transform);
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
					return;
				}
				// The number of enemy types is random and inclusive of PickMaxTypes, capped at the
				// pool size.
				int num = UnityEngine.Random.Range(arcadeLevelPickConf.PickMinTypes, arcadeLevelPickConf.PickMaxTypes + 1);
				if (num > arcadeLevelPickConf.EnemyPool.Length)
				{
					num = arcadeLevelPickConf.EnemyPool.Length;
				}
				ArcadeLevelPickConf.EnemyPickRow[] array = new ArcadeLevelPickConf.EnemyPickRow[num];
				int num2 = 0;
				// Weighted draw without replacement. Each round rebuilds the candidates from the
				// pool entries not yet chosen.
				for (int j = 0; j < num; j++)
				{
					int num3 = arcadeLevelPickConf.EnemyPool.Length - num2;
					if (num3 <= 0)
					{
						break;
					}
					int[] array2 = new int[num3];
					ArcadeLevelPickConf.EnemyPickRow[] array3 = new ArcadeLevelPickConf.EnemyPickRow[num3];
					int num4 = 0;
					int[] array4 = new int[arcadeLevelPickConf.EnemyPool.Length];
					for (int k = 0; k < array4.Length; k++)
					{
						array4[k] = -1;
					}
					for (int l = 0; l < arcadeLevelPickConf.EnemyPool.Length; l++)
					{
						bool flag = false;
						// The scan of chosen rows stops at the first null slot, because slots fill
						// in order.
						for (int m = 0; m < array.Length && array[m] != null; m++)
						{
							if (array[m] == arcadeLevelPickConf.EnemyPool[l])
							{
								flag = true;
								break;
							}
						}
						// array4 holds the pool indexes already added this round. A -1 marks the
						// end of the used part.
						for (int n = 0; n < array4.Length; n++)
						{
							if (array4[n] == l)
							{
								flag = true;
								break;
							}
							if (array4[n] == -1)
							{
								break;
							}
						}
						if (!flag)
						{
							array3[num4] = arcadeLevelPickConf.EnemyPool[l];
							array2[num4] = arcadeLevelPickConf.EnemyPool[l].RandomWeight;
							array4[num4] = l;
							num4++;
						}
					}
					// Entries with all-zero weights would leave the draw to RandomIdxUseWeight.
					int num5 = RandomUtil.RandomIdxUseWeight(array2);
					array[num2] = array3[num5];
					num2++;
				}
				if (DevDebug)
				{
					string text = string.Empty;
					for (int num6 = 0; num6 < array.Length; num6++)
					{
						text = text + array[num6].EnemyWrap.name + ", ";
					}
					Debug.Log("RealPicked : " + text);
				}
				EnemyTypeList.EnemyRuntimeData[] array5 = new EnemyTypeList.EnemyRuntimeData[num];
				for (int num7 = 0; num7 < array.Length; num7++)
				{
					EnemyTypeList.EnemyRuntimeData runtimeDataByWrapName = MonoSingleton<GamePlayCtrl>.Instance.EnemyList.GetRuntimeDataByWrapName(array[num7].EnemyWrap.gameObject.name);
					if (runtimeDataByWrapName == null)
					{
						Debug.LogError("can not find enemy runtime data:" + array[num7].EnemyWrap.gameObject.name);
						// A missing runtime entry leaves the remaining array5 slots null.
						break;
					}
					array5[num7] = runtimeDataByWrapName;
				}
				// Default wave length in seconds: 4 per level plus 18 to 36. Normal and Hard
				// replace this below.
				float num8 = (float)(Level * 4) + UnityEngine.Random.Range(18f, 36f);
				if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
				{
					if (Level <= 7)
					{
						// On Normal levels 1 to 7 the length is 22 + 3.2 × level. Level 5, for
						// example, gives 38 seconds.
						num8 = 22f + (float)Level * 3.2f;
						if (Level == 3)
						{
							num8 += 7f;
						}
						else if (Level == 6)
						{
							num8 += 10f;
						}
					}
					else if (Level == 8)
					{
						num8 = 70f;
					}
					else if (Level >= 9 && Level < 12)
					{
						num8 = 40f + (float)(Level - 8) * 6f;
					}
					else if (Level == 12)
					{
						num8 = 40f;
					}
					else if (Level == 13)
					{
						num8 = 80f;
					}
				}
				else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
				{
					num8 = UnityEngine.Random.Range(18f, 42f) + (float)Level;
					if (Level == 6)
					{
						num8 = 45f;
					}
					else if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.HugeHardWave1Level)
					{
						num8 = 65f;
					}
					else if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.HugeHardWave2Level)
					{
						num8 = 80f;
					}
					else if (Level == 16)
					{
						num8 = 65f;
					}
				}
				int num9 = arcadeLevelPickConf.Difficulty;
				// Earlier waves are shorter and easier. With 3 waves, wave 0 keeps 40% of the
				// length and 30% of the difficulty, and wave 1 keeps 70% and 65%.
				if (i < Waves.Length - 1)
				{
					if (Waves.Length == 3)
					{
						num8 -= (float)(Waves.Length - 1 - i) * 0.3f * num8;
						num9 = (int)((float)arcadeLevelPickConf.Difficulty - (float)(Waves.Length - 1 - i) * 0.35f * (float)arcadeLevelPickConf.Difficulty);
					}
					else
					{
						// With any other wave count, each step before the last cuts 40% of the
						// length. Difficulty is halved for every earlier wave.
						num8 -= (float)(Waves.Length - 1 - i) * 0.4f * num8;
						num9 = (int)((float)arcadeLevelPickConf.Difficulty - 0.5f * (float)arcadeLevelPickConf.Difficulty);
					}
				}
				// The wave never lasts under 18 seconds, and the difficulty is at least 1.
				if (num8 < 18f)
				{
					num8 = 18f;
				}
				if (num9 <= 0)
				{
					num9 = 1;
				}
				// Idle time is spread between spawns. At difficulty 1 it is 66% of the length, at
				// 100 it is 22%, so a 40 second wave at difficulty 50 gets 17.6 seconds.
				float num10 = GetFreeTimePercentByDifficulty(num9) * num8;
				// Each wave scales its own copy of the assumed DPS, so the shared pick conf keeps its
				// value for the next wave.
				float guessDPS = arcadeLevelPickConf.GuessDPS;
				// With this ability active and its award not yet taken, the wave uses a single
				// enemy type from the milk conf. The idle time computed above is kept.
				if (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.IsUsing() && !MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1.HasTokenAward())
				{
					ArcadeLevelPickConf milkPickConf = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetMilkPickConf();
					num9 = milkPickConf.Difficulty;
					// The milk conf's assumed DPS replaces this wave's copy and is scaled below.
					guessDPS = milkPickConf.GuessDPS;
					if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
					{
						num8 = 50f;
					}
					else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
					{
						num8 = 60f;
					}
					array = new ArcadeLevelPickConf.EnemyPickRow[1];
					array[0] = milkPickConf.EnemyPool[0];
					array5 = new EnemyTypeList.EnemyRuntimeData[1];
					array5[0] = MonoSingleton<GamePlayCtrl>.Instance.EnemyList.GetRuntimeDataByWrapName(array[0].EnemyWrap.gameObject.name);
				}
				guessDPS *= 0.9f;
				int statNumber = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
				statNumber--;
				if (statNumber < 0)
				{
					statNumber = 0;
				}
				int statNumber2 = GameStatistic.GetStatNumber(GameStatistic.EItem.NLv13ArriveCnt);
				// New Normal players who have not reached level 13 get up to 30% less assumed DPS.
				// After 0 prior plays the cut is 30%; after 9 it is 3%.
				if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal && statNumber2 == 0 && statNumber < 10)
				{
					float num11 = 0.03f * (float)(10 - statNumber);
					guessDPS -= num11 * guessDPS;
					Debug.Log("beginner reduce = " + num11 * guessDPS);
				}
				// From level 5, the Thug character adds 160 assumed DPS.
				if (Level > 4 && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Thug)
				{
					guessDPS += 160f;
				}
				if (DevDebug)
				{
					Debug.Log("开始计算敌方情况, Level " + Level);
					Debug.Log("Difficulty=" + arcadeLevelPickConf.Difficulty + ", GuessDPS=" + guessDPS);
					string text2 = string.Empty;
					for (int num12 = 0; num12 < arcadeLevelPickConf.EnemyPool.Length; num12++)
					{
						text2 = text2 + arcadeLevelPickConf.EnemyPool[num12].EnemyWrap.name + ", ";
					}
					Debug.Log("ToPick : " + text2);
					Debug.Log("PickCount : " + num);
					Debug.Log("Wave Duration : " + num8 + ", currentDifficulty:" + num9 + ", freeTimeDuration:" + num10);
				}
				for (int num13 = 0; num13 < array.Length; num13++)
				{
					// A spawn weight is drawn once per chosen type for this wave, inclusive of the
					// max.
					array[num13].SpawnRandomWeightResult = UnityEngine.Random.Range(array[num13].SpawnRandomWeightMin, array[num13].SpawnRandomWeightMax + 1);
				}
				List<ComputerEnemyPick> list = new List<ComputerEnemyPick>();
				float num14 = 0f;
				// Enemies are added until their death times would run past the length minus the
				// idle time. Only types that still fit are candidates.
				while (num14 <= num8 - num10)
				{
					List<ComputerEnemyPick> list2 = new List<ComputerEnemyPick>();
					for (int num15 = 0; num15 < array.Length; num15++)
					{
						if (num14 + array5[num15].GetDeathDuration(guessDPS) + num10 > num8)
						{
							Debug.Log("over duation: " + array5[num15].WrapGOName);
							continue;
						}
						ComputerEnemyPick computerEnemyPick = new ComputerEnemyPick();
						computerEnemyPick.RuntimeData = array5[num15];
						computerEnemyPick.PickRow = array[num15];
						list2.Add(computerEnemyPick);
					}
					// Stops when no type fits, which keeps the loop from running forever.
					if (list2.Count == 0)
					{
						break;
					}
					int[] array6 = new int[list2.Count];
					for (int num16 = 0; num16 < list2.Count; num16++)
					{
						array6[num16] = list2[num16].PickRow.SpawnRandomWeightResult;
					}
					int num17 = RandomUtil.RandomIdxUseWeight(array6);
					list.Add(list2[num17]);
					num14 += list2[num17].RuntimeData.GetDeathDuration(guessDPS);
				}
				if (DevDebug)
				{
					Debug.Log("filledDuration : " + num14 + ", filledEnemyCount = " + list.Count);
				}
				int num18 = 0;
				List<float> list3 = new List<float>();
				if (num18 == 0)
				{
					for (int num19 = 0; num19 < list.Count; num19++)
					{
						// Idle time is split evenly between enemies. For example, 12 seconds over
						// 6 enemies gives a 2 second gap before each one.
						list3.Add(num10 / (float)list.Count);
					}
					if (DevDebug)
					{
						Debug.Log("free time space : " + num10 / (float)list.Count);
					}
				}
				float num20 = 0f;
				for (int num21 = 0; num21 < list.Count; num21++)
				{
					// TimeStartAt is when an enemy is expected to become active. Each one follows
					// the previous enemy's death time plus its gap.
					list[num21].TimeStartAt = num20 + list3[num21];
					num20 += list3[num21] + list[num21].RuntimeData.GetDeathDuration(guessDPS);
				}
				for (int num22 = 0; num22 < list.Count; num22++)
				{
					// BoxStartAt is the actual spawn time. It comes earlier by the enemy's no-act
					// time and is clamped at 0.
					float noActDuration = list[num22].RuntimeData.GetNoActDuration(guessDPS);
					if (num22 == 0)
					{
						if (noActDuration > list[num22].TimeStartAt)
						{
							list[num22].BoxStartAt = 0f;
						}
						else
						{
							list[num22].BoxStartAt = list[num22].TimeStartAt - noActDuration;
						}
						continue;
					}
					float num23 = 0f;
					float b = list[num22].TimeStartAt;
					if (noActDuration > list[num22].TimeStartAt)
					{
						num23 = 0f;
					}
					else
					{
						num23 = list[num22].TimeStartAt - noActDuration;
					}
					// The upper bound is pulled in so the enemy reaches the player before the wave
					// ends.
					if (list[num22].TimeStartAt + list[num22].RuntimeData.TouchPlayerDuration > num8)
					{
						b = list[num22].TimeStartAt - (list[num22].TimeStartAt + list[num22].RuntimeData.TouchPlayerDuration - num8);
					}
					// If the bound falls below the lower bound, the window becomes 0.1 seconds
					// after it, so Random.Range gets an ordered range.
					if (b < num23)
					{
						b = num23 + 0.1f;
					}
					list[num22].BoxStartAt = UnityEngine.Random.Range(num23, b);
				}
				if (DevDebug)
				{
					string text3 = string.Empty;
					for (int num24 = 0; num24 < list.Count; num24++)
					{
						string text4 = text3;
						text3 = text4 + list[num24].RuntimeData.WrapGOName + "(" + list[num24].BoxStartAt + ", " + list[num24].TimeStartAt + "), ";
					}
					Debug.Log("enemies:  " + text3);
				}
				WaveCtrl computerWaveCtrlFromTemplate = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetComputerWaveCtrlFromTemplate(base.transform);
				if (!(computerWaveCtrlFromTemplate != null))
				{
					// Without a template, this break leaves the wave unset and moves on to the
					// next wave.
					break;
				}
				EnemySpawnerComputerStyle01 component = computerWaveCtrlFromTemplate.Steps[0].Spawner.GetComponent<EnemySpawnerComputerStyle01>();
				component.InitSetFromLevelCtrl(list);
				Waves[i] = computerWaveCtrlFromTemplate;
				break;
			}
			}
		}
	}

	/// <summary>
	/// Linear from 0.66 at difficulty 1 to 0.22 at difficulty 100. Values outside that range
	/// extrapolate.
	/// </summary>
	public float GetFreeTimePercentByDifficulty(int difficulty)
	{
		float num = 0.22f;
		float num2 = 0.66f;
		if (difficulty == 100)
		{
			return num;
		}
		if (difficulty == 1)
		{
			return num2;
		}
		return num2 - (num2 - num) * ((float)difficulty / 100f);
	}

	public void FillBossWave()
	{
		Waves = new WaveCtrl[1];
		string text = string.Empty;
		if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Boss1Level || Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.BossHard1Level)
		{
			// A player with a free gun slot always faces the Lizard boss.
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() >= 0)
			{
				text = "Lizard";
			}
			else
			{
				bool flag = false;
				bool flag2 = false;
				bool flag3 = false;
				bool flag4 = false;
				string[] array = new string[4] { "WIAssaultRifleGun", "WIMachineGun", "WISuperHeavyMachinegun", "WICrossbow" };
				string[] array2 = new string[3] { "WIShotGun", "WISniperGun", "WITriCrossbow" };
				string[] array3 = new string[5] { "WIBazukaGun", "WILandMine", "WIFlameGun", "WILaserGun", "WILaserMachineGun" };
				// This reads both slots' item types. It assumes both slots are filled, since a
				// free slot was ruled out above.
				if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WIBazukaGun" || MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WIBazukaGun")
				{
					flag4 = true;
				}
				for (int i = 0; i < array.Length; i++)
				{
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == array[i])
					{
						flag = true;
						break;
					}
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == array[i])
					{
						flag = true;
						break;
					}
				}
				for (int j = 0; j < array2.Length; j++)
				{
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == array2[j])
					{
						flag2 = true;
						break;
					}
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == array2[j])
					{
						flag2 = true;
						break;
					}
				}
				for (int k = 0; k < array3.Length; k++)
				{
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item.GetType().Name == array3[k])
					{
						flag3 = true;
						break;
					}
					if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item.GetType().Name == array3[k])
					{
						flag3 = true;
						break;
					}
				}
				// The boss is chosen from which weapon groups the player holds. Mixed groups
				// resolve by the branch order below.
				if (flag && !flag2 && !flag3)
				{
					text = "Lizard";
				}
				else if (!flag && flag2 && !flag3)
				{
					text = "WolfKing";
				}
				else if (!flag && !flag2 && flag3)
				{
					text = "Millipede";
				}
				else if (flag && flag2)
				{
					text = "Lizard";
					if (RandomUtil.RandomIdx(1, true) == 0)
					{
						text = "WolfKing";
					}
				}
				else if (flag && flag3)
				{
					text = "Millipede";
				}
				else if (flag2 && flag3)
				{
					if (flag4)
					{
						text = "Millipede";
					}
					else
					{
						text = "Millipede";
						if (RandomUtil.RandomIdx(100) < 66)
						{
							text = "WolfKing";
						}
					}
				}
				else
				{
					text = "Lizard";
				}
			}
		}
		else if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Boss2Level || Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.BossHard2Level)
		{
			text = "Punk";
		}
		else if (Level == MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.BossHard3Level)
		{
			text = "Chaos";
		}
		WaveCtrl bossWaveCtrl = MonoSingleton<GamePlayCtrl>.Instance.WaveCategory.GetBossWaveCtrl(base.transform, text);
		if (bossWaveCtrl != null)
		{
			Waves[0] = bossWaveCtrl;
		}
	}

	public override void PrepareLevel()
	{
		// The boss-room flag is set only after the boss wave is filled. The base preparation runs
		// last, so it sees the filled waves.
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
		// At each wave start, a player below max HP may regain 1 HP, with a chance of
		// WaveStartRestoreHPRate out of 100.
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.WaveStartRestoreHPRate > 0 && MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP < MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP && RandomUtil.RandomIdx(100) < MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.WaveStartRestoreHPRate)
		{
			MonoSingleton<GamePlayCtrl>.Instance.Player.RestoreHP(1);
			MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.WaveRestoreLv1.PlayHeartEffect();
		}
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
		{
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
