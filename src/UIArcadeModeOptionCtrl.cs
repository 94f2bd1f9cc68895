/*
 * Arcade setup panel where the player picks a difficulty and a character. It shows each
 * character's star cost and the player's stars. When ads are in use, it can offer a paid character
 * for an award video in place of stars. OnEnable starts polling refreshes for the gift button, the
 * free-character area and the power area. _isUsingFreeAdPlay is shared by those refreshes,
 * OnCharactorFocusChanged and Play. When it is set, a paid character shows the free-play area, and
 * Play spends a free-character point and shows the video instead of starting a game.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIArcadeModeOptionCtrl : MonoBehaviour {

	public UIScrollFocus DifficultFocus;
	public UIScrollFocus CharactorFocus;

	public GameObject NoCostPlay;
	public GameObject HasCostPlay;

	public Text OwnNumber;
	public Text CostNumber;

	public GameObject ADGiftButton;

	public GameObject PowerArea;
	public Text TxtPowerNum;
	public Text TxtPowerRegenTimer;

	public GameObject FreePlayArea;
	private bool _isUsingFreeAdPlay = false;
	/// <summary>
	/// Set by SetThisTimeFree so that the next Play skips the star cost; it is cleared on enable
	/// and after any Play that gets past the star check.
	/// </summary>
	bool _isThisTimeFree = false;
	public Text TxtFreeCharactorPowerRegenTimer;

	public void Awake()
	{
		// Redraws the cost area whenever the character focus changes; OnDestroy removes this
		// handler.
		CharactorFocus.OnFocusChanged += OnCharactorFocusChanged;
		ADGiftButton.SetActive (false);
		PowerArea.SetActive (false);
	}

	public void OnDestroy()
	{
		CharactorFocus.OnFocusChanged -= OnCharactorFocusChanged;
	}

	// The refreshes stop while the panel is hidden; OnEnable starts them again.
	public void OnDisable()
	{
		CancelInvoke();
	}

	public void OnEnable()
	{
		if(ADUtil.IsUsingAD())
		{
			FreePlayArea.SetActive(false);
			if(ADUtil.IsNoAdsPurchased())
			{
				PowerArea.SetActive (false);
			}
			// These repeats run while the panel shows, and each refresh returns early while the
			// object is inactive.
			InvokeRepeating ("RefreshADTGift", 0, 1);
			InvokeRepeating ("RefreshFreeCharactorArea", 0, 0.3f);
			InvokeRepeating ("RefreshPowerArea", 0, 1);

			_isUsingFreeAdPlay = false;

			// The stat minus one is used as the count of finished plays. Free ad play is offered
			// only below 50 of them, when no-ads is not bought, the award video is ready and not
			// shown for long, and a free-character point is left.
			var ttc = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
			ttc--;

			if(!ADUtil.IsNoAdsPurchased() && MonoSingleton<ADUtil>.Instance.IsAwardVideoNotHitForLong(10)
			   && MonoSingleton<ADUtil>.Instance.IsAwardVideoReady()
			   && ttc < 50
			   && MonoSingleton<FreeCharactorPlayLimitMgr>.Instance.GetLeftPL() > 0)
			{
				_isUsingFreeAdPlay = true;
			}
		}
		RefreshStarNumberWhenChanged ();
		OnCharactorFocusChanged ();
		Invoke ("FocusToTheLastDifficultIdx", 0.1f);
		_isThisTimeFree = false;
		this.CheckPurchaseTip ();
	}

	public void CheckPurchaseTip()
	{
		var ttc = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
		ttc--;

		// Example: counts 10, 20 and 30 open the purchase panel, while 0 and 15 do not.
		if( ttc>0 && ttc %10 ==0 && ADUtil.IsUsingAD () && !ADUtil.IsNoAdsPurchased () ) {

			MonoSingleton<UICanvas>.Instance.GamePurchaseCtrl.gameObject.SetActive(true);
		}
	}

	public void SetThisTimeFree()
	{
		_isThisTimeFree = true;
	}

	public void OnCharactorFocusChanged()
	{
		if (CharactorFocus.GetCurrentFocus () == null) {
			return;
		}

		var charactorOption = CharactorFocus.GetCurrentFocus ().GetComponent<UICharactorOption> ();
		if (charactorOption == null) {
			return;
		}

		var costByStarCnt = ArcadeLevelModeCtrl.GetCostOfCharactor (charactorOption.Charactor);
		// A paid character shows the cost, or the free-play area while free ad play is on. The
		// cost turns red when it exceeds the player's stars.
		if (costByStarCnt > 0) {
			NoCostPlay.SetActive (false);
			HasCostPlay.SetActive (true);
			if(_isUsingFreeAdPlay) {
				HasCostPlay.SetActive(false);
				FreePlayArea.SetActive(true);
			} else {
				FreePlayArea.SetActive(false);
			}
			OwnNumber.text = GameGlobalData.StarAmount.ToString ();
			CostNumber.text = costByStarCnt.ToString ();
			if (costByStarCnt > GameGlobalData.StarAmount) {
				CostNumber.color = Color.red;
			} else {
				CostNumber.color = Color.white;
			}
		} else {
			OwnNumber.text = GameGlobalData.StarAmount.ToString ();
			NoCostPlay.SetActive (true);
			HasCostPlay.SetActive (false);
			FreePlayArea.SetActive(false);
		}
	}

	protected int GetLastDifficultyIdx()
	{
		return PlayerPrefs.GetInt (GameDef.SAVE_LAST_DIFFICULT, 0);
	}

	public void SaveLastDifficultyIdx(int idx)
	{
		PlayerPrefs.SetInt (GameDef.SAVE_LAST_DIFFICULT, idx);
	}

	protected void FocusToTheLastDifficultIdx()
	{
		var lastIdx = GetLastDifficultyIdx ();

		// Index 0 is skipped, and so is an index already in focus, so the scroll animates only
		// when it has to move.
		if (lastIdx > 0) {
			if (DifficultFocus.CurrIdx != lastIdx)
			{
				DifficultFocus.CurrIdx = lastIdx;
				DifficultFocus.AnimCurrent (true);
			}
		}
	}

	public void Play()
	{
		var theDifficult = DifficultFocus.GetCurrentFocus ().GetComponent<UIDifficultyOption>();
		var charactorOption = CharactorFocus.GetCurrentFocus ().GetComponent<UICharactorOption> ();

		if(_isUsingFreeAdPlay)
		{
			// Spending the free-character point here is what pays for the video, and the game is
			// not started here. A free character just clears the flag and goes on to the normal
			// start.
			var freeCost = ArcadeLevelModeCtrl.GetCostOfCharactor (charactorOption.Charactor);
			if (freeCost > 0)
			{
				_isUsingFreeAdPlay = false;
				OnCharactorFocusChanged ();
				MonoSingleton<FreeCharactorPlayLimitMgr>.Instance.CostPL();
				MonoSingleton<ADUtil>.Instance.ShowFreeClassVideoAD();
				return;
			}
			_isUsingFreeAdPlay = false;
		}

		var lockArea = DifficultFocus.GetCurrentFocus ().GetComponent<UILockArea> ();
		// A locked difficulty shows a tip and stops the start before any stars are spent.
		if (lockArea!=null && !lockArea.HasUnlocked ()) {
			MonoSingleton<UICanvas>.Instance.TipAlert.ShowAlertInfo( JsonLocalization.GetLanText("lcktip_hard_difficulty"), 2.2f);
			return;
		}

		if (ADUtil.IsUsingAD ())
		{
			if(!MonoSingleton<PlayLimitMgr>.Instance.CanPlayByLimit())
			{
			}
		}

		var costByStarCnt = ArcadeLevelModeCtrl.GetCostOfCharactor (charactorOption.Charactor);
		// Stars are charged only for a paid character outside a free turn; too few stars shows an
		// alert and stops the start.
		if (costByStarCnt > 0 && !_isThisTimeFree) {
			if (costByStarCnt > GameGlobalData.StarAmount) {
				MonoSingleton<UICanvas>.Instance.TipAlert.ShowAlertInfo( JsonLocalization.GetLanText("alert_not_enough_star"), 2.2f);
				return;
			}

			GameGlobalData.CostStars (costByStarCnt);
		}

		_isThisTimeFree = false;

		// The saved index is the one FocusToTheLastDifficultIdx restores the next time the panel
		// opens.
		SaveLastDifficultyIdx (DifficultFocus.CurrIdx);

		MonoSingleton<GamePlayCtrl>.Instance.ArcadeDifficulty = theDifficult.Difficulty;
		MonoSingleton<GamePlayCtrl>.Instance.ArcadeCharactor = charactorOption.Charactor;

		MonoSingleton<GamePlayCtrl>.Instance.ArcadeShouldGoTutorial = false;

		MonoSingleton<GamePlayCtrl>.Instance.StartGame (GameDef.EGamePlayMode.Arcade);
	}

	void RefreshStarNumberWhenChanged()
	{
		// Comparing the shown text with the current stars means the area is redrawn only after the
		// star amount has changed.
		if (OwnNumber.text != GameGlobalData.StarAmount.ToString ()) {
			OnCharactorFocusChanged ();
		}
	}

	public void RefreshADTGift()
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		if (ADUtil.IsUsingAD ()) {

			if (MonoSingleton<ADUtil>.Instance.IsGiftReady ())
			{
				ADGiftButton.SetActive (true);
			}else
			{
				// With no gift ready, this per-second poll also redraws the area, so stars gained
				// elsewhere show up without a focus change.
				ADGiftButton.SetActive (false);
				RefreshStarNumberWhenChanged ();
			}
		}
	}

	public void RefreshPowerArea()
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		// Reads PlayLimitMgr, not the free-character manager, and shows points as left/max next to
		// the (mm:ss) regeneration text.
		var info = MonoSingleton<PlayLimitMgr>.Instance.GetPLInfo ();

		TxtPowerNum.text = info.LeftPL + "/" + info.MaxPL;
		TxtPowerRegenTimer.text = info.NextRegenDisp;
	}

	public void RefreshFreeCharactorArea()
	{
		if (!this.gameObject.activeInHierarchy)
			return;

		// After no-ads is bought, free ad play is turned off once, the area is redrawn, and the
		// timer is hidden.
		if(ADUtil.IsNoAdsPurchased())
		{
			if(_isUsingFreeAdPlay)
			{
				_isUsingFreeAdPlay = false;
				OnCharactorFocusChanged();
			}
			TxtFreeCharactorPowerRegenTimer.gameObject.SetActive (false);
			return;
		}

		var ttc = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
		ttc--;

		if(ttc >= 50)
		{
			_isUsingFreeAdPlay = false;
			TxtFreeCharactorPowerRegenTimer.gameObject.SetActive (false);
			return;
		}

		// GetPLInfo also adds regenerated points, so this 0.3-second poll is what brings the
		// free-character count back while the panel is open.
		var info = MonoSingleton<FreeCharactorPlayLimitMgr>.Instance.GetPLInfo ();

		// When the video is ready and a point is left, free ad play turns on and the area is
		// redrawn only on that change. Otherwise the timer shows the localized label followed by
		// the (mm:ss) wait.
		if(MonoSingleton<ADUtil>.Instance.IsAwardVideoReady() && info.LeftPL > 0)
		{
			if(!_isUsingFreeAdPlay)
			{
				_isUsingFreeAdPlay = true;
				OnCharactorFocusChanged();
			}
			TxtFreeCharactorPowerRegenTimer.gameObject.SetActive (false);
		}else
		{
			TxtFreeCharactorPowerRegenTimer.gameObject.SetActive(true);
			TxtFreeCharactorPowerRegenTimer.text = JsonLocalization.GetLanText("iap_free_play") + info.NextRegenDisp;
		}
		
	}
}
