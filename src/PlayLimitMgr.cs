/*
 * Tracks a limited play allowance, keeping the remaining count and the Unix time when regeneration
 * started in PlayerPrefs. GetPLInfo regenerates plays, adding one for each full _toRegenerateCD
 * seconds elapsed and moving the stored start forward by the whole periods it consumed. CostPL
 * spends a play and restarts the clock when the count drops from full. The count is clamped to
 * _maxPlayLimit on each read and write.
 */
using UnityEngine;
using System;

public class PlayLimitMgr : MonoSingleton<PlayLimitMgr> {

    public struct PLInfo
    {
        public int MaxPL;
        public int LeftPL;
        public int NextRegenSec;
        public string NextRegenDisp;
    }

    private int _currentPlayLimit = 0;
	private string _keyLeftPL = "PL_LEFT_AMT";
	private string _keyCountdownStartAt = "PL_COUNTDOWN_START_AT";
    

	/// <summary>
	/// Seconds needed to regenerate one play, here 1800.
	/// </summary>
	private int _toRegenerateCD = 30 * 60; // 30 * 60
	private int _maxPlayLimit = 5;

	public static int GetTimeStampNow()
	{
		// Whole seconds since the Unix epoch in UTC, so the device time zone does not affect
		// regeneration.
		return Convert.ToInt32((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
	}

	public int GetLeftPL()
	{
		int savedLeft = PlayerPrefs.GetInt (_keyLeftPL, 0);
		// 本来可能最多只有2，但是最大值改了，就纠正了
		if(savedLeft > _maxPlayLimit){
			savedLeft = _maxPlayLimit;
		}
		return savedLeft;
	}

	public void AddLeftPL(int addition = 1)
	{
		int oldLeft = GetLeftPL ();
		oldLeft = oldLeft + addition;
		if (oldLeft > _maxPlayLimit) {
			oldLeft = _maxPlayLimit;
		}
		PlayerPrefs.SetInt (_keyLeftPL, oldLeft);
	}

	/// <summary>
	/// 使用一次尝试玩的机会，如果次数不够则会返回false
	/// </summary>
	protected bool ReducePL()
	{
		int oldLeft = GetLeftPL ();
		if (oldLeft > 0) {
			oldLeft -= 1;
			PlayerPrefs.SetInt (_keyLeftPL, oldLeft);
			return true;
		}
		return false;
	}

	public int GetCountdownStartAt()
	{
		return PlayerPrefs.GetInt (_keyCountdownStartAt, 0);
	}

	protected void SetCountdownStartAt(int timestamp)
	{
		Debug.Log ("PL Countdown start at:" + timestamp);
		PlayerPrefs.SetInt (_keyCountdownStartAt, timestamp);
	}

    /// <summary>
    /// 从新获取信息包
    /// </summary>
	public PLInfo GetPLInfo()
	{
		PLInfo ret = new PLInfo ();
		ret.MaxPL = _maxPlayLimit;
		ret.LeftPL = 0;
		ret.NextRegenSec = 0;
		ret.NextRegenDisp = string.Empty;

		int timestampNow = GetTimeStampNow ();
		int savedCountdownStartAt = GetCountdownStartAt ();

		// 第一次游玩时也会直接重新生成最大次数的机会
		if (savedCountdownStartAt == 0) {
			SetCountdownStartAt (timestampNow);
			// AddLeftPL clamps, so with any non-negative stored count this leaves exactly
			// _maxPlayLimit.
			AddLeftPL (_maxPlayLimit);

			ret.LeftPL = _maxPlayLimit;

			return ret;
		}
		// 这次打开客户端时间大于上次记录的开始倒计时时间（正常），则计算是否需要更新保存的时间
		else if(timestampNow > savedCountdownStartAt) {
			// 检查是否未满，如果已满则不需要更新时间
			int stillLeft = GetLeftPL ();
			// When the count is already full, nothing regenerates and the stored start is left as
			// is; the same holds when the clock is not past the stored start.
			if (stillLeft < _maxPlayLimit) {
				int timestampPassedSinceLastStartCountdown = timestampNow - savedCountdownStartAt;
				// 经过不知道多久之后，有不知道多少可以回复的次数了
				//                          已经过了 除以     每次回复需要的时间          ＝累计增加次数
				int ThousandCanBeRoutinized = timestampPassedSinceLastStartCountdown / _toRegenerateCD;
                if (ThousandCanBeRoutinized > 0)
                {
                    AddLeftPL (ThousandCanBeRoutinized); 

                    // 让该次记录的时间往前推特定小时，表示该时间对之前用的已经结束了
                    // 比如 1192942323 ＋ ＄ThousandCanBeRoutinized * 30 ＊60
                    // 意味着当这个时间过了之后，有新的一次体力可以回复了。
                    SetCountdownStartAt (savedCountdownStartAt + ThousandCanBeRoutinized * _toRegenerateCD);
				}

				// 再次获取新的还剩的
				int keStillLeft = GetLeftPL ();	
                // 如果还是未满，则需要告知界面下次增加 还剩多少的时间了
				if (keStillLeft < _maxPlayLimit) {
					// This uses the same elapsed value as above: 1800 - 4000 % 1800 = 1400 seconds
					// until the next play.
					ret.NextRegenSec = (_toRegenerateCD - timestampPassedSinceLastStartCountdown % _toRegenerateCD);
                }
            }
		}

        ret.LeftPL = GetLeftPL();

        // 处理时间显示的部分
        if (ret.NextRegenSec > 0)
		{
			int minites2 = ret.NextRegenSec / 60;
			int sec2 = ret.NextRegenSec % 60;
			// For example, 1400 seconds is displayed as "(23:20)".
			ret.NextRegenDisp = "(" + minites2.ToString ("D2") + ":" + sec2.ToString ("D2") + ")";
		}

		return ret;
	}

	/// <summary>
	/// 尝试玩一次减少可玩次数，如果可过关次数用光了则返回false
	/// </summary>
	public bool CostPL()
	{
		if (ReducePL ()) {
			int left = GetLeftPL ();
			// The countdown restarts only when this play took the count down from full, for
			// example from 5 to 4; below full, the running countdown keeps its start.
			if (left == _maxPlayLimit - 1) {
				SetCountdownStartAt (GetTimeStampNow ());
			}

			return true;
		}
		return false;
	}

	/// <summary>
	/// 是否可以玩，如果为false则弹出需要等待回复的提示
	/// </summary>
	public bool CanPlayByLimit()
	{
		// _currentPlayLimit表示这次开始游戏时可以玩的次数（比如3次），如果有就可以玩。
		// 然后过程中判断是否真正的尝试过，如果尝试过才考虑是否真正增加免费玩游戏的次数统计
		// 如果没尝试过就不点击主页上游戏开始按钮的话，那么这次玩还算没玩
		
		if (GetLeftPL () > 0) {
			return true;
		} else {
			Debug.Log ("Can not play cause of limit");
		}

		return false;
	}
}
