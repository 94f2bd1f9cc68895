using UnityEngine;

/// <summary>
/// Mission mode: each run plays the single MissionCtrl made for ToGoMissionNumber. The best score of
/// each mission and the highest completed mission are kept in PlayerPrefs.
/// </summary>
public class MissionModeCtrl : MonoBehaviour
{
    public const int MaxMissionNumber = 20;

    public static int ToGoMissionNumber = 1;

    public MissionCtrl CurrMission;

    public static int GetMaxCompletedLevel()
    {
        return PlayerPrefs.GetInt(GameDef.SAVE_MAX_COMPLETE_LVL, 0);
    }

    /// <summary>
    /// A completed mission counts as unlocked; UIMissionItem also opens the one after it.
    /// </summary>
    public static int GetMaxUnlockedMission()
    {
        return GetMaxCompletedLevel();
    }

    public static int GetMissionScore(int mission)
    {
        return PlayerPrefs.GetInt(GameDef.SAVE_MISSION_SCORE_PREFIX + mission, 0);
    }

    public static bool HasNextMission()
    {
        return ToGoMissionNumber < MaxMissionNumber;
    }

    public static void SetToNextMission()
    {
        ToGoMissionNumber++;
    }

    public void StartMission()
    {
        var go = new GameObject("MissionCtrl");
        go.transform.SetParent(transform);
        CurrMission = go.AddComponent<MissionCtrl>();
        CurrMission.MissionNumber = ToGoMissionNumber;
        // PrepareLevel, run by StartLevel, fills Config, so the loadout is given after it.
        CurrMission.StartLevel();

        MissionConfig config = CurrMission.Config;
        if (!string.IsNullOrEmpty(config.GunSlot0))
        {
            var wpi = DevCtrl.GetWeaponItemByNameString(config.GunSlot0);
            wpi.RunEffect();
        }
        if (!string.IsNullOrEmpty(config.GunSlot1))
        {
            var wpi = DevCtrl.GetWeaponItemByNameString(config.GunSlot1);
            wpi.RunEffect();
        }
        if (!string.IsNullOrEmpty(config.SkillSlot0))
        {
            var si = DevCtrl.GetSkillItemByNameString(config.SkillSlot0);
            si.RunEffect();
        }
        if (!string.IsNullOrEmpty(config.SkillSlot1))
        {
            var si = DevCtrl.GetSkillItemByNameString(config.SkillSlot1);
            si.RunEffect();
        }
        if (!string.IsNullOrEmpty(config.Ability))
        {
            var ai = DevCtrl.GetAbilityItemByNameString(config.Ability);
            ai.RunEffect();
        }

        if (!string.IsNullOrEmpty(CurrMission.TutorialAtBegin))
        {
            UICanvas.Instance.TutorialCtrl.ShowTutorial(CurrMission.TutorialAtBegin, CurrMission.TutorialDelaySec);
        }
        UICanvas.Instance.TipLevelStart.ShowMissionTitle(ToGoMissionNumber);

        GamePlayCtrl.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.PlayTimes, 1);

        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// The score is the HP left, shown as stars. The award joins the stars got in the run, which
    /// GamePlayCtrl credits when the GamePlay is discarded.
    /// </summary>
    public void CurrentMissionFinishDo()
    {
        int mission = CurrMission.MissionNumber;
        int score = GamePlayCtrl.Instance.Player.CurrentHP;

        if (score > GetMissionScore(mission))
        {
            PlayerPrefs.SetInt(GameDef.SAVE_MISSION_SCORE_PREFIX + mission, score);
        }
        if (mission > GetMaxCompletedLevel())
        {
            PlayerPrefs.SetInt(GameDef.SAVE_MAX_COMPLETE_LVL, mission);
        }

        CurrMission.StarGotInRuntime += CurrMission.Config.Award;

        GamePlayCtrl.Instance.RuntimeStat.SaveCaches();

        UICanvas.Instance.PanelMissionComplete.OpenAndShow(mission, CurrMission.StarGotInRuntime, score);
    }
}
