/*
 * Shared constants and enums: key strings and key prefixes, a touch-screen switch, and the game's
 * mode, state, layer, result and event enumerations.
 */
using UnityEngine;

public class GameDef
{
    public const string UPID = "UPID_PLACEHOLDER";
    public const string SAVE_AUTO_AIM = "AutoAim";
    public const string SAVE_STARS = "StarAmount";
    public const string SAVE_MAX_COMPLETE_LVL = "MaxCompleteLvl";
    public const string SAVE_MISSION_SCORE_PREFIX = "MissionScore_";
    public const string SAVE_LOCK_PREFIX = "LCK_";
    public const string SAVE_LOCKV2_PREFIX = "LCK2_"; //解锁状态转为int，用来查看
    public const string SAVE_ACH_PREFIX = "ACH_";
    /// <summary>
    /// ACH_ also begins every ACH_AMT_ key, so matching keys by the ACH_ prefix alone picks up both
    /// groups.
    /// </summary>
    public const string SAVE_ACH_AMT_PREFIX = "ACH_AMT_";
    public const string SAVE_UP_PREFIX = "UP_";
    public const string SAVE_STAT_PREFIX = "STAT_";
    public const string SAVE_UNLOCK_CNT = "UNLOCK_CNT";
    public const string SAVE_CAUTION_PREFIX = "CAUTION_";
    public const string SAVE_LAST_DIFFICULT = "LAST_DIFFICULT";
    public const string SAVE_NEWUNLOCK_PREFIX = "NEWUNLOCK_";
    public const string SAVE_ENABLE_PREFIX = "UPTHING_ENABLE_";    //Gun，Skill，Ability的总开关
    /// <summary>
    /// A compile-time constant, so conditions on it are decided when the code is built.
    /// </summary>
    public const bool TOUCH_SCREEN = true;


    /// <summary>
    /// Members without explicit values are numbered 0, 1, 2 in order, so inserting or reordering
    /// one changes the integer that each later member maps to.
    /// </summary>
    public enum EGamePlayMode
    {
        Mission,
        Arcade,
        Endless,
    }
    
    public enum EGamePlayState
    {
        NotPlay,
        Playing,
        GameOver,
    }

    // Layers set from code. The layer settings are not in the sources: 8, the first user layer, is a guess.
    public enum EGameLayer
    {
        BattleDeadThings = 8,
    }

    public enum EGameActualResults {
        MaxCompleteMission, //最大通关的mission序号
        MaxCompleteArcadeLevel, //最大通关的arcade序号
    }

    public enum EGameAddUpResults
    {
        TotalCompleteArcadeLevel, //总共通过的Arcade关卡次数
        TotalEnemyKill,
        TotalFailInMission, //任何一个Mission失败的次数。但可能每次是不同的Mission
        TotalFailInArcade,  //任何一个Arcade失败的次数
        TotalFail,
    }

    /// <summary>
    /// Each member counts something per mission or arcade level index, unlike the single totals in
    /// EGameAddUpResults.
    /// </summary>
    public enum EGameArrayAddUpResults {
        FailCntInMissionN,  //第N个Mission失败的次数
        CompleteCntInMissionN, //第N个Mission通关的次数,最好不超过1
        FailCntInArcadeLvN, //第N个Arcade失败的次数
        CompleteCntInArcadeLvN,  //第N个Arcade通关的次数，可能超过1 
    }


    public enum EGameEvent {
        MissionComplete,
        ArcadeLevelComplete
    }


}
