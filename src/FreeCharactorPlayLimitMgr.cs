/*
 * Tracks a count of free-character plays that regenerates over time, stored in PlayerPrefs under
 * two keys: the points left and the Unix timestamp the regeneration countdown started at.
 * GetPLInfo is where regeneration happens: it adds one point per full hour since that timestamp
 * and moves the timestamp forward by the hours it used. CostPL spends a point and starts the
 * countdown when the count drops from full. Every count read or written here is capped at the
 * maximum, which is one.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class FreeCharactorPlayLimitMgr : MonoSingleton<FreeCharactorPlayLimitMgr> {

	public struct PLInfo
	{
		public int MaxPL;
		public int LeftPL;
		public int NextRegenSec;
		public string NextRegenDisp;
	}

	private int _currentPlayLimit = 0;

	private string _keyLeftPL = "PL_FREE_CH_LEFT_AMT";
	private string _keyCountdownStartAt = "PL_FREE_CH_COUNTDOWN_START_AT";
	private int _toRegenerateCD = 3600;

	int _maxPlayLimit = 1;

	public static int GetTimeStampNow()
	{
		// Seconds since the Unix epoch, in UTC, converted to int.
		return System.Convert.ToInt32( ( new DateTime(System.DateTime.UtcNow.Ticks) - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds );
	}

	public int GetLeftPL()
	{
		var crrVal = PlayerPrefs.GetInt (_keyLeftPL, 0);
		if (crrVal > _maxPlayLimit) {
			crrVal = _maxPlayLimit;
		}
		return crrVal;
	}

	public void AddLeftPL(int addition=1)
	{
		var crrVal = GetLeftPL ();
		crrVal += addition;
		if (crrVal > _maxPlayLimit) {
			crrVal = _maxPlayLimit;
		}
		PlayerPrefs.SetInt (_keyLeftPL, crrVal);
	}

	protected bool ReducePL()
	{
		var crrVal = GetLeftPL ();
		if (crrVal > 0) {
			crrVal--;
			PlayerPrefs.SetInt (_keyLeftPL, crrVal);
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

	public PLInfo GetPLInfo()
	{
		PLInfo plInfo;
		plInfo = new PLInfo ();
		plInfo.MaxPL = _maxPlayLimit;
		plInfo.LeftPL = 0;
		plInfo.NextRegenSec = 0;
		plInfo.NextRegenDisp = string.Empty;

		var now = FreeCharactorPlayLimitMgr.GetTimeStampNow ();
		var at = GetCountdownStartAt ();
		// A zero timestamp means nothing was stored yet, so the first call starts the countdown
		// now and fills the count to the maximum.
		if (at == 0) {
			SetCountdownStartAt (now);
			AddLeftPL (_maxPlayLimit);

			plInfo.LeftPL = _maxPlayLimit;

			return plInfo;
		}

		if (now > at) {
			var curr = GetLeftPL ();
			if (curr < _maxPlayLimit) {
				var past = now - at;
				// Example: at 1000 and now 8300 give past 7300 and two regenerations, which
				// AddLeftPL caps at the maximum. The new start becomes 8200, and the wait is 3600
				// minus 100, or 3500 seconds, shown as (58:20).
				var regenCnt = past / _toRegenerateCD;

				if (regenCnt > 0) {
					AddLeftPL (regenCnt);
					SetCountdownStartAt (at + (regenCnt * _toRegenerateCD));
				}

				var chk = GetLeftPL ();
				if (chk < _maxPlayLimit) {
					plInfo.NextRegenSec = _toRegenerateCD - (past % _toRegenerateCD);
				}
			}
		}
		plInfo.LeftPL = GetLeftPL ();
		if (plInfo.NextRegenSec > 0) {
			var min = (int)(plInfo.NextRegenSec / 60);
			var sec = (int)(plInfo.NextRegenSec % 60);

			plInfo.NextRegenDisp = "(" + min.ToString ("D2") + ":" + sec.ToString ("D2") + ")";
		}
		return plInfo;
	}

	public bool CostPL()
	{
		if (ReducePL ()) {
			// Only the spend that takes the count down from full starts the timer, so regeneration
			// counts from that moment and not from an older timestamp.
			if (GetLeftPL () == (_maxPlayLimit - 1)) {
				SetCountdownStartAt (GetTimeStampNow ());
			}
			return true;
		}

		return false;
	}

	public bool CanPlayByLimit()
	{
		if (GetLeftPL () > 0) {
			return true;
		}

		Debug.Log ("Can not play cause of limit");

		return false;
	}
}
