/*
 * Counts gameplay statistics for the current run in memory. AddToCache adds to a per-item total
 * and at once passes the increment to RuntimeAchMgr, so achievement checks see each change as it
 * happens. AddToCacheAsArcardeEnemyDead turns a boss wrap name, together with the current mode and
 * difficulty, into a normal or hard kill counter. SaveCaches later hands every positive total to
 * GameStatistic.SaveAddition and zeroes it, so a second call saves nothing extra.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlayRuntimeStat
{

    /// <summary>
    /// Holds the count for each item accumulated since the last SaveCaches; missing keys read as 0
    /// through GetInCache.
    /// </summary>
    public Dictionary<GameStatistic.EItem, int> CacheNumDict = new Dictionary<GameStatistic.EItem, int>();

    /// <summary>
    /// Records a boss kill by wrap name. Arcade uses its Difficulty setting, while Endless uses
    /// NextToGoType, where Lv1 boss types count as normal kills and Lv2 types as hard kills. Other
    /// names, modes or difficulties add nothing. For example, Endless with BossP2Lv2 and
    /// "Boss003_wrap_Millipede" adds 1 to BossMillipedeHardKillCnt.
    /// </summary>
    public void AddToCacheAsArcardeEnemyDead(string wrapName)
    {
        if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade)
        {
            if(MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
            {
                // Chaos has only a hard counter, so a Chaos kill adds nothing on Normal.
                switch (wrapName)
                {
                    case "Boss001_wrap_Lizard":
                        AddToCache(GameStatistic.EItem.BossLizardNormalKillCnt, 1);
                        break;
                    case "Boss002_wrap_WolfKing":
                        AddToCache(GameStatistic.EItem.BossWolfKingNormalKillCnt, 1);
                        break;
                    case "Boss003_wrap_Millipede":
                        AddToCache(GameStatistic.EItem.BossMillipedeNormalKillCnt, 1);
                        break;
                    case "Boss004_wrap_Punk":
                        AddToCache(GameStatistic.EItem.BossPunkNormalKillCnt, 1);
                        break;
                }
            }
            else if(MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
            {
                switch (wrapName)
                {
                    case "Boss001_wrap_Lizard":
                        AddToCache(GameStatistic.EItem.BossLizardHardKillCnt, 1);
                        break;
                    case "Boss002_wrap_WolfKing":
                        AddToCache(GameStatistic.EItem.BossWolfKingHardKillCnt, 1);
                        break;
                    case "Boss003_wrap_Millipede":
                        AddToCache(GameStatistic.EItem.BossMillipedeHardKillCnt, 1);
                        break;
                    case "Boss004_wrap_Punk":
                        AddToCache(GameStatistic.EItem.BossPunkHardKillCnt, 1);
                        break;
                    case "Boss005_wrap_Chaos":
                        AddToCache(GameStatistic.EItem.BossChaosHardKillCnt, 1);
                        break;
                }
            }
        }
        else if(MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
        {
            if(MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv1
                || MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP2Lv1)
            {
                switch (wrapName)
                {
                    case "Boss001_wrap_Lizard":
                        AddToCache(GameStatistic.EItem.BossLizardNormalKillCnt, 1);
                        break;
                    case "Boss002_wrap_WolfKing":
                        AddToCache(GameStatistic.EItem.BossWolfKingNormalKillCnt, 1);
                        break;
                    case "Boss003_wrap_Millipede":
                        AddToCache(GameStatistic.EItem.BossMillipedeNormalKillCnt, 1);
                        break;
                    case "Boss004_wrap_Punk":
                        AddToCache(GameStatistic.EItem.BossPunkNormalKillCnt, 1);
                        break;
                }
            }
            else if(MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2
                || MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP2Lv2)
            {
                switch (wrapName)
                {
                    case "Boss001_wrap_Lizard":
                        AddToCache(GameStatistic.EItem.BossLizardHardKillCnt, 1);
                        break;
                    case "Boss002_wrap_WolfKing":
                        AddToCache(GameStatistic.EItem.BossWolfKingHardKillCnt, 1);
                        break;
                    case "Boss003_wrap_Millipede":
                        AddToCache(GameStatistic.EItem.BossMillipedeHardKillCnt, 1);
                        break;
                    case "Boss004_wrap_Punk":
                        AddToCache(GameStatistic.EItem.BossPunkHardKillCnt, 1);
                        break;
                    case "Boss005_wrap_Chaos":
                        AddToCache(GameStatistic.EItem.BossChaosHardKillCnt, 1);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Adds the value to the item's total and creates the entry on first use; for example, two
    /// calls with 1 give 2. The achievement manager receives the increment, not the new total, and
    /// the value is not checked for zero or negative.
    /// </summary>
    public void AddToCache(GameStatistic.EItem item, int addition = 1)
    {
        if(CacheNumDict.ContainsKey(item))
        {
            CacheNumDict[item] += addition;
        }
        else
        {
            CacheNumDict[item] = addition;
        }
        MonoSingleton<GamePlayCtrl>.Instance.RuntimeAchMgr.CheckGoalFromStatRuntime(item, addition);
    }

    /// <summary>
    /// Returns the unsaved total, which is 0 when the item was never added or after SaveCaches
    /// reset it.
    /// </summary>
    public int GetInCache(GameStatistic.EItem item)
    {
        if(CacheNumDict.ContainsKey(item))
        {
            return CacheNumDict[item];
        }
        return 0;
    }

    public void SaveCaches()
    {
        // Iterates a copy of the keys so the loop can write to CacheNumDict without enumerating
        // the dictionary it changes.
        List<GameStatistic.EItem> items = new List<GameStatistic.EItem>(CacheNumDict.Keys);
        for(int i = 0; i < items.Count; i++)
        {
            GameStatistic.EItem gsi = items[i];
            // Only positive totals are saved; their entries stay at 0, so later AddToCache calls
            // continue from 0. A negative total is neither saved nor reset.
            if(CacheNumDict[gsi] > 0)
            {
                GameStatistic.SaveAddition(gsi, CacheNumDict[gsi]);
                CacheNumDict[gsi] = 0;
            }
        }
    }
}
