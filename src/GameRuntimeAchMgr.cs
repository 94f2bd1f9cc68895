/*
 * Keeps one static list of the game's achievements, built on first use and shared by every
 * instance, and checks that list whenever a run adds to a counted statistic. GetAllAch builds and
 * returns the list. GetAllAchGrouped buckets it by AchGroup. CheckGoalFromStatRuntime scans it for
 * entries on the statistic that changed, then marks and announces each one whose progress has
 * reached its goal. Whether an achievement has been got is stored in PlayerPrefs through
 * GameAchievementBase, not in this class.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 成就清单（菜单里也用），以及游戏进行时的成就检查：GamePlayCtrl 每局新建一个。
/// </summary>
public class GameRuntimeAchMgr
{
    /// <summary>
    /// Only GetAllAch assigns it, and only once, so every caller gets the same list and the same
    /// achievement objects.
    /// </summary>
    private static List<GameAchievementBase> _allAch;

    /// <summary>
    /// Every achievement of the game, each a goal on one counted statistic; tiers of a group stay together in order.
    /// </summary>
    public static List<GameAchievementBase> GetAllAch()
    {
        // Null only before the first call; later calls skip the build.
        if (_allAch == null)
        {
            // Each goal is a count of its statistic: kill_num needs KillNum at 500, and play_time
            // needs PlayTimeSecSum at 3600. Only the last two entries pass isHidden as true.
            _allAch = new List<GameAchievementBase>
            {
                new GameAchievementBase("kill_num", AchGroup.EAchGroup.Kill, GameStatistic.EItem.KillNum, 500),
                new GameAchievementBase("play_time", AchGroup.EAchGroup.PlayTime, GameStatistic.EItem.PlayTimeSecSum, 3600),
                new GameAchievementBase("money_earned", AchGroup.EAchGroup.MoneyEarned, GameStatistic.EItem.MoneyEarnedSum, 10000),
                new GameAchievementBase("level_pass", AchGroup.EAchGroup.LevelPass, GameStatistic.EItem.LevelPassCnt, 50),
                new GameAchievementBase("normal_lv4_pass", AchGroup.EAchGroup.NormalLevelPass, GameStatistic.EItem.NLv4PassCnt, 1),
                new GameAchievementBase("normal_lv8_pass", AchGroup.EAchGroup.NormalLevelPass, GameStatistic.EItem.NLv8PassCnt, 1),
                new GameAchievementBase("no_injury_lv6_pass", AchGroup.EAchGroup.NoInjuryPass, GameStatistic.EItem.NLvNoIj6PassCnt, 1),
                new GameAchievementBase("no_injury_lv10_pass", AchGroup.EAchGroup.NoInjuryPass, GameStatistic.EItem.NLvNoIj10PassCnt, 1),
                new GameAchievementBase("no_injury_all_pass", AchGroup.EAchGroup.NoInjuryPass, GameStatistic.EItem.NLvNoIjAllPassCnt, 1),
                new GameAchievementBase("no_hp_regen_normal", AchGroup.EAchGroup.NoHPRegen, GameStatistic.EItem.NoHPRegenGotNormalEndLevelCnt, 1),
                new GameAchievementBase("no_hp_regen_hard", AchGroup.EAchGroup.NoHPRegen, GameStatistic.EItem.NoHpRegenGotDarkEndLevelCnt, 1),
                new GameAchievementBase("hard_pass", AchGroup.EAchGroup.HardPass, GameStatistic.EItem.PassHardCnt, 1),
                new GameAchievementBase("boss_lizard_hard", AchGroup.EAchGroup.BossHardKill, GameStatistic.EItem.BossLizardHardKillCnt, 1),
                new GameAchievementBase("boss_wolfking_hard", AchGroup.EAchGroup.BossHardKill, GameStatistic.EItem.BossWolfKingHardKillCnt, 1),
                new GameAchievementBase("boss_millipede_hard", AchGroup.EAchGroup.BossHardKill, GameStatistic.EItem.BossMillipedeHardKillCnt, 1),
                new GameAchievementBase("boss_punk_hard", AchGroup.EAchGroup.BossHardKill, GameStatistic.EItem.BossPunkHardKillCnt, 1),
                new GameAchievementBase("boss_chaos_hard", AchGroup.EAchGroup.BossHardKill, GameStatistic.EItem.BossChaosHardKillCnt, 1),
                new GameAchievementBase("run_money_2000", AchGroup.EAchGroup.MoneyInOneRun, GameStatistic.EItem.GotMoneyOver2000Cnt, 1),
                new GameAchievementBase("run_money_3000", AchGroup.EAchGroup.MoneyInOneRun, GameStatistic.EItem.GotMoneyOver3000Cnt, 1),
                new GameAchievementBase("run_money_5000", AchGroup.EAchGroup.MoneyInOneRun, GameStatistic.EItem.GotMoneyOver5000Cnt, 1),
                new GameAchievementBase("gun_upgrade", AchGroup.EAchGroup.GunUpgrade, GameStatistic.EItem.UseGunUpgradeCnt, 20),
                new GameAchievementBase("hp_restore", AchGroup.EAchGroup.HPRestore, GameStatistic.EItem.UseHPRestoreCnt, 10),
                new GameAchievementBase("flame_gun", AchGroup.EAchGroup.FlameGun, GameStatistic.EItem.GunFlameUseCnt, 10),
                new GameAchievementBase("landmine_circle", AchGroup.EAchGroup.LandmineCircle, GameStatistic.EItem.SkillLandmineCircleUseCnt, 20),
                new GameAchievementBase("defense_avoid_injury", AchGroup.EAchGroup.DefenseAvoidInjury, GameStatistic.EItem.DefenseAvoidInjuryCnt, 30),
                new GameAchievementBase("injured_from_behind", AchGroup.EAchGroup.InjuredFromBehind, GameStatistic.EItem.InjuredFromBehindCnt, 10),
                new GameAchievementBase("dead", AchGroup.EAchGroup.Dead, GameStatistic.EItem.DeadCnt, 10),
                new GameAchievementBase("silver_bullet", AchGroup.EAchGroup.SilverBullet, GameStatistic.EItem.AbilitySilverBulletUseCnt, 1, true),
                new GameAchievementBase("all_light_on", AchGroup.EAchGroup.AllLightOn, GameStatistic.EItem.AllLightOn, 1, true),
            };
        }
        return _allAch;
    }

    /// <summary>
    /// Groups keep the order in which they first come in GetAllAch.
    /// </summary>
    public static Dictionary<AchGroup.EAchGroup, List<GameAchievementBase>> GetAllAchGrouped()
    {
        // A fresh dictionary on each call, though its lists hold the shared achievement objects.
        var grouped = new Dictionary<AchGroup.EAchGroup, List<GameAchievementBase>>();
        var allAch = GetAllAch();
        for (int i = 0; i < allAch.Count; i++)
        {
            // The first achievement of a group opens its list and later ones append, so a group's
            // tiers keep list order: NoInjuryPass holds lv6, lv10 and all, in that order.
            if (!grouped.ContainsKey(allAch[i].Group))
            {
                grouped[allAch[i].Group] = new List<GameAchievementBase>();
            }
            grouped[allAch[i].Group].Add(allAch[i]);
        }
        return grouped;
    }

    /// <summary>
    /// Called after the run's count has been added, so the progress already holds this addition.
    /// </summary>
    public void CheckGoalFromStatRuntime(GameStatistic.EItem item, int addition)
    {
        // Every achievement is tested; the loop does not stop once a match is found.
        var allAch = GetAllAch();
        for (int i = 0; i < allAch.Count; i++)
        {
            GameAchievementBase ach = allAch[i];
            // The stat match is tested first, so progress is read only for matching entries, and
            // HasGotAch skips any entry already flagged. Example: kill_num with 498 saved and 2
            // cached in a running game gives 500, which meets its goal of 500.
            if (ach.StatItem == item && !ach.HasGotAch() && ach.GetProgressAmt() >= ach.GetGoalAmt())
            {
                // The flag is saved before the tip, so a later call for the same statistic finds
                // HasGotAch true and does not announce it again.
                ach.SetGot();
                // One tip for each achievement reached on this call.
                MonoSingleton<UICanvas>.Instance.AchGotTipCtrl.ShowAchGot(ach);
            }
        }
    }
}
