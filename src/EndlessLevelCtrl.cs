/*
 * Builds the enemy waves for one endless-mode level before it starts. PrepareLevel either fills a
 * single boss wave, chosen from the guns in the player's two slots, or calls FillWaves. For each
 * wave slot, FillWaves picks enemy types by weight from the level's pick config, estimates the
 * player's damage per second, and lays out a spawn timeline of enemies dying one after another
 * until the level time, minus a free share, is used up. Each timeline goes to the spawner of a
 * wave copied from a template. The other overrides show level and wave tips, report the finish to
 * the endless mode, and at each wave start may restore one HP and switch the music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EndlessLevelCtrl : LevelCtrl
{
    /// <summary>
    /// Level number; it selects the pick-config band, the Arcade DPS table entry, the level
    /// duration and the enemy DPS cap.
    /// </summary>
    public int Level = 1;

    /// <summary>
    /// Returns the assumed player DPS for Arcade: a fixed table for levels 4 through 19, a linear
    /// rise from 20, and 500 below 4. Level 20 gives 900, level 30 gives 900 + 10×40 = 1300, and
    /// level 31 gives 900 + 11×50 = 1450, so the slope steps up after 30.
    /// </summary>
    public int GetGuessDpsInArcade()
    {
        if(this.Level >= 4)
        {
            switch(this.Level)
            {
                case 4: return 500;
                case 5: return 400;
                case 6: return 500;
                case 7: return 600;
                case 8: return 500;
                case 9: return 580;
                case 10: return 650;
                case 11: return 550;
                case 12: return 650;
                case 13: return 720;
                case 14: return 620;
                case 15: return 720;
                case 16: return 820;
                case 17: return 720;
                case 18: return 820;
                case 19: return 900;
                default:
                    {
                        if (this.Level <= 30)
                        {
                            return 900 + (this.Level - 20) * 40;
                        }
                        else
                        {
                            return 900 + (this.Level - 20) * 50;
                        }

                    }
            }
        }

        return 500;
    }

    /// <summary>
    /// Overwrites the front slots of pickedWraps with specific pool rows when a special next-wave
    /// flag is set. Only the first set flag, in the order worm disaster, jumper, underground,
    /// smoke, racing, mothers, is used. Rows are matched by EnemyWrap name, and a name absent from
    /// the pool leaves that slot with its weighted pick. For each flag on its own, the slots
    /// written match the pickCount that FillWaves forces: 2, 2, 4, 2, 3, 3.
    /// </summary>
    private void DoSpPick(ArcadeLevelPickConf levelPickConf, ArcadeLevelPickConf.EnemyPickRow[] pickedWraps)
    {
        if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveWormDisaster == true)
        {
            for (int i = 0; i < levelPickConf.EnemyPool.Length; ++i)
            {
                if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy011_wrap_Worm")
                {
                    pickedWraps[0] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy012_wrap_WormBig")
                {
                    pickedWraps[1] = levelPickConf.EnemyPool[i];
                }
            }
        }
        else if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveJumper == true)
        {
            for (int i = 0; i < levelPickConf.EnemyPool.Length; ++i)
            {
                if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy007_wrap_JumpPink")
                {
                    pickedWraps[0] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy027_wrap_Gorilla")
                {
                    pickedWraps[1] = levelPickConf.EnemyPool[i];
                }
            }
        }
        else if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveUnderground == true)
        {
            for (int i = 0; i < levelPickConf.EnemyPool.Length; ++i)
            {
                if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy014_wrap_UndergroundBug")
                {
                    pickedWraps[0] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy015_wrap_UndergroundBugBig")
                {
                    pickedWraps[1] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy037_wrap_Zombie")
                {
                    pickedWraps[2] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy024_wrap_Snake")
                {
                    pickedWraps[3] = levelPickConf.EnemyPool[i];
                }
            }
        }
        else if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveSmoke == true)
        {
            for (int i = 0; i < levelPickConf.EnemyPool.Length; ++i)
            {
                if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy010_wrap_FlameSkull")
                {
                    pickedWraps[0] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy028_wrap_Spore")
                {
                    pickedWraps[1] = levelPickConf.EnemyPool[i];
                }
            }
        }
        else if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveRacing == true)
        {
            for (int i = 0; i < levelPickConf.EnemyPool.Length; ++i)
            {
                if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy006_wrap_JumpWolf")
                {
                    pickedWraps[0] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy005_wrap_FastFish")
                {
                    pickedWraps[1] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy016_wrap_CrawlingHairBall")
                {
                    pickedWraps[2] = levelPickConf.EnemyPool[i];
                }
            }
        }
        else if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveMothers == true)
        {
            for (int i = 0; i < levelPickConf.EnemyPool.Length; ++i)
            {
                if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy012_wrap_WormBig")
                {
                    pickedWraps[0] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy029_wrap_BubbleSuperBig")
                {
                    pickedWraps[1] = levelPickConf.EnemyPool[i];
                }
                else if (levelPickConf.EnemyPool[i].EnemyWrap.name == "Enemy032_wrap_BigGhost")
                {
                    pickedWraps[2] = levelPickConf.EnemyPool[i];
                }
            }
        }
    }

    /// <summary>
    /// Fills every entry of Waves with a computer-style wave built from a fresh random pick and
    /// timeline. If no pick config exists for the level, it logs and returns on the first slot
    /// without filling anything.
    /// </summary>
    public void FillWaves()
    {
        // level
        var levelPick = GamePlayCtrl.Instance.EndlessLevelConf.GetPickConf(this.Level);
        
        for (int i = 0; i < this.Waves.Length; ++i)
        {
            if(levelPick == null)
            {
                Debug.LogError("bad ArcadeLevelPickConf, can not find:" + this.Level);
                return;
            }

            // Random.Range on ints excludes its upper bound, hence the +1 that lets PickMaxTypes
            // itself be drawn; with min 2 and max 3 the result is 2 or 3. The count is capped at
            // the pool size, then the special wave flags override it with the number of slots
            // DoSpPick fills.
            var pickCount = UnityEngine.Random.Range(levelPick.PickMinTypes, levelPick.PickMaxTypes + 1);
            if (pickCount > levelPick.EnemyPool.Length)
            {
                pickCount = levelPick.EnemyPool.Length;
            }
            if (GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveWormDisaster || GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveJumper || GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveSmoke)
            {
                pickCount = 2;
            }
            else if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveRacing || GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveMothers)
            {
                pickCount = 3;
            }
            else if (GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextWaveUnderground)
            {
                pickCount = 4;
            }
            var pickedWraps = new ArcadeLevelPickConf.EnemyPickRow[pickCount];

            var pickIdx = 0;
            // Weighted picking without repeats. Each round gathers the pool rows not yet in
            // pickedWraps, with their RandomWeight, and takes the row at the index
            // RandomIdxUseWeight returns. pickedWraps fills from index 0, so the first null marks
            // the end of the picks so far.
            for (int j = 0; j < pickCount; ++j)
            {
                // This only runs out when a special wave flag raised pickCount above the pool
                // size; the loop then stops and the remaining slots stay null.
                var restNotPickCount = levelPick.EnemyPool.Length - pickIdx;
                if (restNotPickCount <= 0)
                {
                    break;
                }

                var weights = new int[restNotPickCount];
                var notPickEnemyPickRows = new ArcadeLevelPickConf.EnemyPickRow[restNotPickCount];

                var weightIdx = 0;
                var picked = new int[levelPick.EnemyPool.Length];
                for(int k = 0; k < picked.Length; ++k)
                {
                    picked[k] = -1;
                }
                for (int k = 0; k < levelPick.EnemyPool.Length; ++k)
                {
                    var toPick = true;
                    for(int m = 0; m < pickedWraps.Length; ++m)
                    {
                        if(pickedWraps[m] == null)
                        {
                            break;
                        }

                        if(pickedWraps[m] == levelPick.EnemyPool[k])
                        {
                            toPick = false;
                            break;
                        }
                    }

                    for(int m = 0; m < picked.Length; ++m)
                    {
                        if(picked[m] == k)
                        {
                            toPick = false;
                            break;
                        }
                        else if(picked[m] == -1)
                        {
                            break;
                        }
                    }

                    if(toPick == true)
                    {
                        notPickEnemyPickRows[weightIdx] = levelPick.EnemyPool[k];
                        weights[weightIdx] = levelPick.EnemyPool[k].RandomWeight;

                        picked[weightIdx] = k;
                        weightIdx += 1;
                    }
                }

                var pickIdxInSub = RandomUtil.RandomIdxUseWeight(weights);
                pickedWraps[pickIdx] = notPickEnemyPickRows[pickIdxInSub];
                pickIdx += 1;
            }

            // Runs after the weighted picks so the special rows replace whatever was drawn in
            // those slots.
            this.DoSpPick(levelPick, pickedWraps);

            // Runtime data is looked up by wrap object name and kept index-aligned with
            // pickedWraps; the spawn loop reads enemyRuntimeDatas[j] together with pickedWraps[j].
            var enemyRuntimeDatas = new EnemyTypeList.EnemyRuntimeData[pickCount];
            for (int j = 0; j < pickedWraps.Length; ++j)
            {
                var runtimeData = GamePlayCtrl.Instance.EnemyList.GetRuntimeDataByWrapName(pickedWraps[j].EnemyWrap.gameObject.name);
                if (runtimeData == null)
                {
                    Debug.LogError("can not find enemy runtime data:" + pickedWraps[j].EnemyWrap.gameObject.name);
                    break;
                }

                enemyRuntimeDatas[j] = runtimeData;
            }

            // waves
            var levelTimeCount = this.Level * 4f + UnityEngine.Random.Range(18f, 36f);
            // Level length is 4 per level plus a random 18 to 36, so level 5 gives 38 to 56.
            // Difficulty is fixed at 100, so the free share is 0.22, which makes freeTime 8.36 to
            // 12.32 for that level.
            var difficulty = 100;
            // Each wave scales its own copy of the assumed DPS, so the shared config keeps its value
            // for later waves and levels.
            var guessDPS = levelPick.GuessDPS;
            // In Arcade from level 4 on, the GetGuessDpsInArcade table replaces the config's
            // GuessDPS; RandomRun always uses the config value.
            if(GamePlayCtrl.Instance.EndlessLevelMode.SubMode == EndlessLevelModeCtrl.ESubMode.Arcade)
            {
                if(this.Level >= 4)
                {
                    guessDPS = this.GetGuessDpsInArcade();
                }
            }

            var freePercent = GetFreeTimePercentByDifficulty(difficulty);
            var freeTime = freePercent * levelTimeCount;

            // Avg
            guessDPS = 0.9f * guessDPS;
            // The estimate is scaled in a fixed order: 90%, then 95% under Flare illumination,
            // then the next-level rates, the cap and the flat adjustments. For example, 500
            // becomes 450, then 427.5 with Flare.
            if(GamePlayCtrl.Instance.EndlessLevelMode.Illumination == EndlessLevelModeCtrl.EIllumination.Flare)
            {
                guessDPS = 0.95f * guessDPS;
            }
            // The rates act as fractions of the current estimate, so 0.2 on 450 removes 90; rates
            // of 0.01 or less are ignored.
            if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextLevelReduceEnemyRate > 0.01f)
            {
                guessDPS -= GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextLevelReduceEnemyRate * guessDPS;
            }

            if (GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextLevelIncreaseEnemyRate > 0.01f)
            {
                guessDPS += GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.NextLevelIncreaseEnemyRate * guessDPS;

                // The cap applies only when the estimate was raised: 600 up to level 3, then 50
                // more per level, so level 7 caps at 800.
                var maxEnemyDPS = 600;
                if(this.Level > 3)
                {
                    maxEnemyDPS = 600 + (this.Level - 3) * 50;
                }

                if(guessDPS > maxEnemyDPS)
                {
                    guessDPS = maxEnemyDPS;
                }
            }

            if(this.Level > 4 && GamePlayCtrl.Instance.EndlessLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Thug)
            {
                guessDPS += 140;
            }

            // not count create
            if(GamePlayCtrl.Instance.EndlessLevelMode.NotCalculateThingCtrl.ShouldCreateChest() == true)
            {
                // 因为有时候有宝箱怪，会和玩家设备产生联动，
                // 导致玩家持久’很猛‘，
                // 所以微微少一点怪的数量，玩家的输出不要产生无限连锁的正反馈
                guessDPS -= 80;
            }

            if (GamePlayCtrl.Instance.EndlessLevelMode.NotCalculateThingCtrl.ShouldReleaseSekiro() == true)
            {
                // 因为有时候有巨鼠，会和玩家设备产生联动，
                // 导致玩家持久’很猛‘，
                // 所以微微少一点怪的数量，玩家的输出不要产生无限连锁的正反馈
                guessDPS -= 250;
            }

            // The flat subtractions can take the estimate to zero or below; it is reset to 100 so
            // later death-duration estimates get a positive DPS.
            if (guessDPS <= 0f)
            {
                guessDPS = 100;
            }

            // Each picked row draws its spawn weight once per wave, with SpawnRandomWeightMax
            // included. The result is stored on the config row itself, so the next wave overwrites
            // it.
            for (int j = 0; j < pickedWraps.Length; ++j)
            {
                pickedWraps[j].SpawnRandomWeightResult = UnityEngine.Random.Range(pickedWraps[j].SpawnRandomWeightMin, pickedWraps[j].SpawnRandomWeightMax + 1);
            }

            var enemyPickList = new List<ArcadeLevelCtrl.ComputerEnemyPick>();
            var spawnEnemyTime = 0f;
            // Adds one enemy at a time, advancing spawnEnemyTime by that enemy's death duration at
            // guessDPS. Types whose death would end past levelTimeCount minus freeTime are
            // skipped, and the list is complete when none fit. With level time 50 and free time
            // 11, summed durations stay at or below 39.
            while (spawnEnemyTime <= levelTimeCount - freeTime)
            {
                var canPickList = new List<ArcadeLevelCtrl.ComputerEnemyPick>();

                for (int j = 0; j < pickedWraps.Length; ++j)
                {
                    if(spawnEnemyTime + enemyRuntimeDatas[j].GetDeathDuration(guessDPS) + freeTime > levelTimeCount)
                    {
                        // 最后一个怪，一死掉 剩余时间就到了
                        continue;
                    }

                    var pick = new ArcadeLevelCtrl.ComputerEnemyPick();
                    pick.RuntimeData = enemyRuntimeDatas[j];
                    pick.PickRow = pickedWraps[j];
                    canPickList.Add(pick);
                }

                if(canPickList.Count == 0)
                {
                    break;
                }

                var canPickWeight = new int[canPickList.Count];
                for (int j = 0; j < canPickList.Count; ++j)
                {
                    canPickWeight[j] = canPickList[j].PickRow.SpawnRandomWeightResult;
                }
                // The choice among the fitting types uses the per-wave SpawnRandomWeightResult
                // drawn above.
                var canPickIdx = RandomUtil.RandomIdxUseWeight(canPickWeight);
                enemyPickList.Add(canPickList[canPickIdx]);
                spawnEnemyTime += canPickList[canPickIdx].RuntimeData.GetDeathDuration(guessDPS);
            }

            // 怪的区域时间分布
            var randomFreeTime = 0;
            // randomFreeTime is 0, so the free time is split evenly into a gap before each enemy;
            // 11 free over 4 enemies gives gaps of 2.75. An empty enemy list leaves every loop
            // below with nothing to do.
            var randomWaveDis = new List<float>();
            if (randomFreeTime == 0)
            {
                for (int j = 0; j < enemyPickList.Count; ++j)
                {
                    randomWaveDis.Add(freeTime / enemyPickList.Count);
                }
            }
            
            var spawn_start_at = 0f;
            // Each start follows the previous enemy's start, its death duration and one gap, so
            // enemies come one after another. With gaps of 2.75 and durations 10 and 8, the starts
            // are 2.75 and 15.5.
            for (int j = 0; j < enemyPickList.Count; ++j)
            {
                enemyPickList[j].TimeStartAt = spawn_start_at + randomWaveDis[j];
                spawn_start_at = spawn_start_at + randomWaveDis[j] + enemyPickList[j].RuntimeData.GetDeathDuration(guessDPS);
            }

            // 怪出来前，一定是原地
            for (int j = 0; j < enemyPickList.Count; ++j)
            {
                // BoxStartAt is placed GetNoActDuration before TimeStartAt and clamped at 0; the
                // first enemy takes exactly that point.
                var estAct = enemyPickList[j].RuntimeData.GetNoActDuration(guessDPS);

                if(j == 0)
                {
                    if(estAct > enemyPickList[j].TimeStartAt)
                    {
                        enemyPickList[j].BoxStartAt = 0;
                    }
                    else
                    {
                        enemyPickList[j].BoxStartAt = enemyPickList[j].TimeStartAt - estAct;
                    }
                }
                else
                {
                    // Later enemies get a random BoxStartAt between that earliest point and
                    // TimeStartAt.
                    var estStart = 0f;
                    var estEnd = enemyPickList[j].TimeStartAt;
                    if(estAct > enemyPickList[j].TimeStartAt)
                    {
                        estStart = 0;
                    }
                    else
                    {
                        estStart = (enemyPickList[j].TimeStartAt - estAct);
                    }

                    // root 不让怪碰到玩家
                    if(enemyPickList[j].TimeStartAt + enemyPickList[j].RuntimeData.TouchPlayerDuration > levelTimeCount)
                    {
                        // When TimeStartAt plus TouchPlayerDuration runs past the level end,
                        // estEnd drops by the overrun, which equals levelTimeCount minus
                        // TouchPlayerDuration. Level 50, start 45 and touch 8 give estEnd 42.
                        estEnd = enemyPickList[j].TimeStartAt - (enemyPickList[j].TimeStartAt + enemyPickList[j].RuntimeData.TouchPlayerDuration - levelTimeCount);
                    }

                    // If estEnd fell below estStart, a 0.1 window above estStart keeps the random
                    // range ordered.
                    if(estEnd < estStart)
                    {
                        estEnd = estStart + 0.1f;
                    }

                    enemyPickList[j].BoxStartAt = UnityEngine.Random.Range(estStart, estEnd);
                }
            }

            // A fresh wave is obtained from a template under this transform, and the spawner of
            // its first step receives the enemy list. When no wave is returned, Waves[i] keeps its
            // previous value.
            var ww = GamePlayCtrl.Instance.WaveCategory.GetComputerWaveCtrlFromTemplate(this.transform);
            if(ww != null)
            {
                var spawner = ww.Steps[0].Spawner.GetComponent<EnemySpawnerComputerStyle01>();
                spawner.InitSetFromLevelCtrl(enemyPickList);
                this.Waves[i] = ww;
            }
        }
    }

    /// <summary>
    /// Replaces Waves with a single boss wave. Phase-1 boss types choose the boss from the player's
    /// guns, and phase-2 types always get Punk; for other NextToGoType values no name is set before
    /// the lookup.
    /// </summary>
    public void FillBossWave()
    {
        this.Waves = new WaveCtrl[1];
        string bossWaveName = string.Empty;
        if (GamePlayCtrl.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv1 || GamePlayCtrl.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2)
        {
            // A free gun slot (index 0 or more) means Lizard with no gun check. Otherwise the type
            // names of the items in slots 0 and 1 are matched against three gun groups.
            if(GamePlayCtrl.Instance.Player.GunPackage.GetFreeSlotIdx() >= 0)
            {
                bossWaveName = "Lizard";
            }
            else
            {
                bool hasAr = false;
                bool hasSr = false;
                bool hasHw = false;
                bool hasBazuk = false;

                string[] arGuns = new[] {
                    "WIAssaultRifleGun",
                    "WIMachineGun",
                    "WISuperHeavyMachinegun",
                    "WICrossbow",
                };
                string[] srGuns = new[] {
                    "WIShotGun",
                    "WISniperGun",
                    "WITriCrossbow",
                };
                string[] heavyWaveGuns = new[] {
                    "WIBazukaGun",
                    "WILandMine",
                    "WIFlameGun",
                    "WILaserGun",
                    "WILaserMachineGun",
                };

                // The bazooka also belongs to the heavy group; this flag only matters when both
                // sniper-group and heavy guns are held.
                if (GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WIBazukaGun" || GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WIBazukaGun")
                {
                    hasBazuk = true;
                }

                for (int i = 0; i < arGuns.Length; ++i)
                {
                    if (GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name == arGuns[i])
                    {
                        hasAr = true;
                        break;
                    }
                    else if (GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name == arGuns[i])
                    {
                        hasAr = true;
                        break;
                    }
                }
                for (int i = 0; i < srGuns.Length; ++i)
                {
                    if (GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name == srGuns[i])
                    {
                        hasSr = true;
                        break;
                    }
                    else if (GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name == srGuns[i])
                    {
                        hasSr = true;
                        break;
                    }
                }

                for (int i = 0; i < heavyWaveGuns.Length; ++i)
                {
                    if (GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name == heavyWaveGuns[i])
                    {
                        hasHw = true;
                        break;
                    }
                    else if (GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name == heavyWaveGuns[i])
                    {
                        hasHw = true;
                        break;
                    }
                }

                // Only AR-group guns give Lizard, only SR-group give WolfKing, and only heavy give
                // Millipede. AR with SR picks Lizard or WolfKing at random, and AR with heavy
                // gives Millipede. SR with heavy gives Millipede if a bazooka is held, otherwise
                // WolfKing when RandomIdx(100, false) is below 66 and Millipede if not. No match
                // falls back to Lizard.
                if (hasAr == true && hasSr == false && hasHw == false)
                {
                    bossWaveName = "Lizard";
                }
                else if (hasAr == false && hasSr == true && hasHw == false)
                {
                    bossWaveName = "WolfKing";
                }
                else if (hasAr == false && hasSr == false && hasHw == true)
                {
                    bossWaveName = "Millipede";
                }
                else if (hasAr == true && hasSr == true)
                {
                    bossWaveName = "Lizard";
                    if (RandomUtil.RandomIdx(1, true) == 0)
                    {
                        bossWaveName = "WolfKing";
                    }
                }
                else if (hasAr == true && hasHw == true)
                {
                    bossWaveName = "Millipede";
                }
                else if (hasSr == true && hasHw == true)
                {
                    if(hasBazuk == true)
                    {
                        bossWaveName = "Millipede";
                    }
                    else
                    {
                        bossWaveName = "Millipede";
                        if(RandomUtil.RandomIdx(100, false) < 66)
                        {
                            bossWaveName = "WolfKing";
                        }
                    }
                }
                else
                {
                    bossWaveName = "Lizard";
                }
            }
        }
        else if(GamePlayCtrl.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP2Lv1 || GamePlayCtrl.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP2Lv2)
        {
            bossWaveName = "Punk";
        }

        // If no boss wave is found under that name, the new one-element array keeps a null entry.
        var bossWaveCtrl = GamePlayCtrl.Instance.WaveCategory.GetBossWaveCtrl(this.transform, bossWaveName);
        if(bossWaveCtrl != null)
        {
            this.Waves[0] = bossWaveCtrl;
        }
    }

    /// <summary>
    /// Maps difficulty linearly from 0.66 free at 0 down to 0.22 at 100, so 50 gives 0.66 −
    /// 0.44×0.5 = 0.44. Difficulty 1 returns 0.66 as a special case, where the formula would give
    /// 0.6556.
    /// </summary>
    public float GetFreeTimePercentByDifficulty(int difficulty)
    {
        var minFreePercent = 0.22f;
        var maxFreePercent = 0.66f;
        if (difficulty == 100)
        {
            return minFreePercent;
        }
        else if (difficulty == 1)
        {
            return maxFreePercent;
        }

        return maxFreePercent - (maxFreePercent - minFreePercent) * (difficulty / 100f);
    }

    /// <summary>
    /// The boss room is marked entered right after the boss wave is filled, and the waves are
    /// filled before base.PrepareLevel is called.
    /// </summary>
    public override void PrepareLevel()
    {
        // create by son class
        if (GamePlayCtrl.Instance.EndlessLevelMode.ShouldEnterBossRoom() == true)
        {
            this.FillBossWave();
            GamePlayCtrl.Instance.EndlessLevelMode.SetHasEnteredBossRoom();
        }
        else
        {
            this.FillWaves();
        }

        // last create
        base.PrepareLevel();
    }

    public override void DispOnStartLevel()
    {
        UICanvas.Instance.TipLevelStart.ShowLevel(this.Level);
    }

    /// <summary>
    /// The wave tip appears only when the level has more than one wave and counts from 1 via
    /// CurrentIdx + 1.
    /// </summary>
    public override void DispNextWave()
    {
        base.DispNextWave();
        UICanvas.Instance.TipLevelStart.ShowLevel(this.Level);
        if (this.Waves.Length > 1)
        {
            UICanvas.Instance.TipWaveStart.ShowWave(this.CurrentIdx + 1);
        }
    }

    public override void OnLevelFinishDo()
    {
        GamePlayCtrl.Instance.EndlessLevelMode.CurrentLevelFinishDo();
    }

    public override void RunNextWaveOther()
    {
        // WaveStartRestoreHPRate is compared with RandomIdx(100, false). When the draw is below it
        // and the player is under max HP, one HP is restored and the heart effect plays.
        if (GamePlayCtrl.Instance.EndlessLevelMode.WaveStartRestoreHPRate > 0)
        {
            if (GamePlayCtrl.Instance.Player.CurrentHP < GamePlayCtrl.Instance.Player.MaxHP
                && RandomUtil.RandomIdx(100, false) < GamePlayCtrl.Instance.EndlessLevelMode.WaveStartRestoreHPRate
                )
            {
                GamePlayCtrl.Instance.Player.RestoreHP(1);
                GamePlayCtrl.Instance.Player.AbilityPacakge.WaveRestoreLv1.PlayHeartEffect();
            }
        }

        // Levels with three or more waves play the HugeWave track; others play BattleNormal.
        if(this.Waves.Length >= 3)
        {
            GameBGMCtrl.Instance.PlayBGMByName("HugeWave", true);
        }
        else
        {
            GameBGMCtrl.Instance.PlayBGMByName("BattleNormal", true);
        }
    }
}
