/*
 * Persists game statistics as PlayerPrefs integers, keyed by GameDef.SAVE_STAT_PREFIX plus the
 * enum member's name. EItem counters grow through SaveAddition, which reads the stored value, adds
 * to it and writes it back. EMaxMinItem entries instead keep a running maximum or minimum through
 * SaveMax and SaveMin. Keys come from ToString, so renaming a member leaves its saved value under
 * the old key, while the numeric values play no part in storage.
 */
using UnityEngine;

public class GameStatistic  {

    /// <summary>
    /// 统计项目
    /// </summary>
    public enum EItem
    {
        KillNum = 1,
        PlayTimeSecSum, // 游玩的时间总长
        PlayTimes,
        MoneyEarnedSum,
        InjuredCnt,
        InjuredFromBehindCnt,
		DeadCnt,
        LevelPassCnt,
        NLv4PassCnt,
        NLv8PassCnt,
        NLvAllPassCnt,
        NLv13ArriveCnt,//第13普通关决定闯关还是挑战
        NLvNoIj6PassCnt,
        NLvNoIj10PassCnt,
        NLvNoIjAllPassCnt,
		PassCnt,
		PassTutorialCnt,
		PassNormalCnt,
		PassHardCnt,
		PassNormalPerfectCnt,
		PassHardPerfectCnt,
        KillByShotGunNum,
        KillBySniperGunNum,
        CursedHeartKillCnt,
        BossLizardNormalKillCnt,
        BossWolfKingNormalKillCnt,
        BossMillipedeNormalKillCnt,
        BossPunkNormalKillCnt,
        UseGunUpgradeCnt,
        UseHPRestoreCnt,
        GunFlameUseCnt,
        SkillLandmineCircleUseCnt,
		AbilitySilverBulletUseCnt,
		/// <summary>
		/// These stay contiguous because callers compute LevelDeathNLv1 + LevelNumber - 1, so
		/// normal level 5 maps to LevelDeathNLv5; inserting a member inside this run or the hard
		/// run below shifts that mapping.
		/// </summary>
		LevelDeathNLv1,
		LevelDeathNLv2,
		LevelDeathNLv3,
		LevelDeathNLv4,
		LevelDeathNLv5,
		LevelDeathNLv6,
		LevelDeathNLv7,
		LevelDeathNLv8,
		LevelDeathNLv9,
		LevelDeathNLv10,
		LevelDeathNLv11,
		LevelDeathNLv12,
		LevelDeathNLv13,
		LevelDeathHLv1,
		LevelDeathHLv2,
		LevelDeathHLv3,
		LevelDeathHLv4,
		LevelDeathHLv5,
		LevelDeathHLv6,
		LevelDeathHLv7,
		LevelDeathHLv8,
		LevelDeathHLv9,
		LevelDeathHLv10,
		LevelDeathHLv11,
		LevelDeathHLv12,
		LevelDeathHLv13,
		LevelDeathHLv14,
		LevelDeathHLv15,
		LevelDeathHLv16,
		LevelDeathHLv17,
		LevelDeathHLv18,
		BossLizardHardKillCnt,
		BossWolfKingHardKillCnt,
		BossMillipedeHardKillCnt,
		BossPunkHardKillCnt,
		BossChaosHardKillCnt,
		GameAppOpenCnt,
		GotMoneyOver2000Cnt,
		GotMoneyOver3000Cnt,
		GotMoneyOver5000Cnt,
		AllLightOn,
		DefenseAvoidInjuryCnt,
		NoHPRegenGotNormalEndLevelCnt,
		NoHpRegenGotDarkEndLevelCnt
    }

	public enum EMaxMinItem{
		MaxArrivedNormalLevel
	}

    /// <summary>
    /// Both overloads build keys the same way, so an EMaxMinItem member with the same name as an
    /// EItem member would share its stored value.
    /// </summary>
    public static string GetSaveKey(EItem item)
    {
        return GameDef.SAVE_STAT_PREFIX + item.ToString();
    }
    public static string GetSaveKey(EMaxMinItem item)
	{
		return GameDef.SAVE_STAT_PREFIX + item.ToString();
	}

    /// <summary>
    /// 获取统计数据
    /// </summary>
    public static int GetStatNumber(EItem item)
    {
        return PlayerPrefs.GetInt(GetSaveKey(item), 0);
    }

    /// <summary>
    /// 存储统计数据之增加（特别注意增加，不是存储新的数据！）
    /// </summary>
    /// <param name="item">统计项目</param>
    /// <param name="addition">此次增加的数字</param>
    public static void SaveAddition(EItem item, int addition)
    {
        string saveKey = GetSaveKey(item);
        // A key never saved starts at 0, and a negative addition lowers the stored value.
        int savedOldNum = PlayerPrefs.GetInt(saveKey, 0);
        PlayerPrefs.SetInt(saveKey, (savedOldNum + addition));
    }

	public static int GetMaxStatNumber(EMaxMinItem item)
	{
		// The default of -1 lets any non-negative first value pass the check in SaveMax.
		return PlayerPrefs.GetInt(GetSaveKey(item), -1);
	}

	public static int GetMinStatNumber(EMaxMinItem item)
	{
		// The default of 999999 plays the same role for SaveMin: any smaller first value gets
		// stored.
		return PlayerPrefs.GetInt (GetSaveKey (item), 999999);
	}

	public static void SaveMax(EMaxMinItem item, int newnum){
		int oldnum = GetMaxStatNumber (item);
		// The comparison is strict, so an equal value leaves storage untouched.
		if (newnum > oldnum) {
			PlayerPrefs.SetInt (GetSaveKey (item), newnum);
		}
	}

	public static void SaveMin(EMaxMinItem item, int newnum){
		int oldnum = GetMinStatNumber (item);
		if (newnum < oldnum) {
			PlayerPrefs.SetInt (GetSaveKey (item), newnum);
		}
	}
}
