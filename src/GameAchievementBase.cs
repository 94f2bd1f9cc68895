using UnityEngine;

/// <summary>
/// 一个成就：某个统计项目达到目标数。进度 = 已存的统计 + 本局还没存的计数；
/// 达成后存在 ACH_&lt;Id&gt; 下，之后一直算达成。
/// Texts are the keys ach_&lt;Id&gt; and achdesc_&lt;Id&gt;, the description getting the goal as {{0}}.
/// </summary>
public class GameAchievementBase
{
    public string Id;
    public AchGroup.EAchGroup Group;
    public GameStatistic.EItem StatItem;
    public int GoalAmt;
    public bool IsHidden;   // 未达成时显示为 ???

    public GameAchievementBase(string id, AchGroup.EAchGroup group, GameStatistic.EItem statItem, int goalAmt, bool isHidden = false)
    {
        Id = id;
        Group = group;
        StatItem = statItem;
        GoalAmt = goalAmt;
        IsHidden = isHidden;
    }

    public string GetAchLocalDispName()
    {
        return JsonLocalization.GetLanText("ach_" + Id);
    }

    public string GetAchLocalDesc()
    {
        return JsonLocalization.GetLanText("achdesc_" + Id, GoalAmt.ToString());
    }

    public string GetIconPath()
    {
        return "Sprites/UI/Icons/Ach/" + Id;
    }

    /// <summary>
    /// The icon is grey until the achievement is got.
    /// </summary>
    public Color GetIconColor()
    {
        return HasGotAch() ? Color.white : Color.grey;
    }

    public bool HasGotAch()
    {
        return PlayerPrefs.GetInt(GameDef.SAVE_ACH_PREFIX + Id, 0) == 1;
    }

    public void SetGot()
    {
        PlayerPrefs.SetInt(GameDef.SAVE_ACH_PREFIX + Id, 1);
    }

    public bool ShouldShowNotAchieved()
    {
        return !IsHidden;
    }

    /// <summary>
    /// A goal of one is done or not, so only larger goals show "n / goal".
    /// </summary>
    public bool ShouldShowGoalAmt()
    {
        return GoalAmt > 1;
    }

    public int GetGoalAmt()
    {
        return GoalAmt;
    }

    public int GetProgressAmt()
    {
        int amt = GameStatistic.GetStatNumber(StatItem);
        // 游戏进行中，加上本局还没存下的计数
        GamePlayRuntimeStat runtimeStat = MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat;
        if (runtimeStat != null && MonoSingleton<GameMainCtrl>.Instance.MainState == GameMainCtrl.EMainState.GamePlaying)
        {
            amt += runtimeStat.GetInCache(StatItem);
        }
        return amt;
    }
}
