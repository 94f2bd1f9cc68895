// The menu's jobs on the scene that example/ builds, each from the button that starts it to its
// result: character and difficulty choice, settings and their banner, the menu music, the Endless
// button's unlock, story and credits, the play limit and its video refill, a restart, the unpaid
// no-ads purchase, the rate prompt and share, the options' gift, and the statistics.
using System;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Monetization;
using UnityEngine.UI;
using Xunit;

public class MenuJobsTests : GameTest
{
	/// <summary>
	/// Set by Boot and set again by Restart, as the restarted program has a new canvas.
	/// </summary>
	UICanvas _canvas;

	/// <summary>Starts the program as the player does and waits for the main menu.</summary>
	void Boot()
	{
		// One more second after the menu shows, before the test reads the canvas.
		BootToMenu();
		Engine.Run(1f);
		_canvas = UICanvas.Instance;
	}

	/// <summary>Quits and starts again on the same save.</summary>
	void Restart()
	{
		// The save folder is read before Engine.Reset and put back after it, so the next boot
		// finds the same save; the settings test reads its PlayerPrefs after this.
		string save = Application.persistentDataPath;
		Engine.Reset();
		Application.persistentDataPath = save;
		Boot();
	}

	UIArcadeModeOptionCtrl OpenArcadeOptions()
	{
		// True as the only flag opens the Arcade mode's options; half a second passes before they
		// are used.
		_canvas.EnterGuardSubModePanel(true);
		Engine.Run(0.5f);
		return _canvas.PanelGuardSubMode.ArcadeModeCtrl;
	}

	/// <summary>Taps the focus's arrows until the option that is picked is in front.</summary>
	static void Focus<T>(UIScrollFocus focus, Predicate<T> pick) where T : Component
	{
		// Finds the child whose T component matches pick, then steps the focus back or forward one
		// arrow at a time until CurrIdx reaches it; at most one of the two loops runs.
		int idx = Array.FindIndex(focus.ChildrenTrans, t => pick(t.GetComponent<T>()));
		while (focus.CurrIdx > idx) focus.FocusPrevious();
		while (focus.CurrIdx < idx) focus.FocusNext();
	}

	[Fact]
	public void ACharacterIsPaidWithStarsOrAFreeVideoPlayAndHardStaysLockedUntilUnlocked()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		Boot();
		UIArcadeModeOptionCtrl options = OpenArcadeOptions();

		// Hard shows its lock, and Play is refused with the Hard lock tip instead of starting.
		Focus<UIDifficultyOption>(options.DifficultFocus, o => o.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard);
		Assert.True(options.DifficultFocus.GetCurrentFocus().GetComponent<UILockArea>().LockLookGO.activeSelf);
		options.Play();
		Assert.Equal(JsonLocalization.GetLanText("lcktip_hard_difficulty"), _canvas.TipAlert.AlertInfo.text);
		Focus<UIDifficultyOption>(options.DifficultFocus, o => o.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal);
		// Gambler has a star cost; with no stars Play shows the not-enough-stars alert and the
		// program stays on the menu.
		Focus<UICharactorOption>(options.CharactorFocus, o => o.Charactor == ArcadeLevelModeCtrl.ECharactor.Gambler);
		Assert.True(options.HasCostPlay.activeSelf);
		options.Play();
		Assert.Equal(JsonLocalization.GetLanText("alert_not_enough_star"), _canvas.TipAlert.AlertInfo.text);
		Assert.Equal(GameMainCtrl.EMainState.MainMenu, GameMainCtrl.Instance.MainState);

		// 1000 stars before Play and 200 after: Gambler costs 800.
		GameGlobalData.AddStars(1000);
		options.Play();
		Assert.Equal(200, GameGlobalData.StarAmount);
		Assert.Equal(ArcadeLevelModeCtrl.ECharactor.Gambler, GamePlayCtrl.Instance.ArcadeCharactor);
		Assert.Equal(GameMainCtrl.EMainState.GamePlaying, GameMainCtrl.Instance.MainState);
		Engine.Run(1f);

		// with a video ready, the paid character is offered for the free play and that video
		Monetization.StandInReadyAd("rewardedVideo");
		// With a rewarded video ready, the reopened options offer the free play; Play uses it,
		// leaving 0 free plays and the 200 stars untouched.
		options = OpenArcadeOptions();
		Assert.True(options.FreePlayArea.activeSelf);
		options.Play();
		Assert.Equal(0, FreeCharactorPlayLimitMgr.Instance.GetLeftPL());
		Assert.Equal(200, GameGlobalData.StarAmount);
		Assert.Equal(GameMainCtrl.EMainState.GamePlaying, GameMainCtrl.Instance.MainState);
		Engine.Run(1f);

		// clearing Normal unlocks Hard
		new HardDiffiicultyLock().SetUnlocked();
		// Once Hard is unlocked its lock look is gone and a Hard run with Soldier starts.
		options = OpenArcadeOptions();
		Focus<UIDifficultyOption>(options.DifficultFocus, o => o.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard);
		Focus<UICharactorOption>(options.CharactorFocus, o => o.Charactor == ArcadeLevelModeCtrl.ECharactor.Soldier);
		Assert.False(options.DifficultFocus.GetCurrentFocus().GetComponent<UILockArea>().LockLookGO.activeSelf);
		options.Play();
		Assert.Equal(ArcadeLevelModeCtrl.EDifficulty.Hard, GamePlayCtrl.Instance.ArcadeDifficulty);
		Assert.Equal(GameMainCtrl.EMainState.GamePlaying, GameMainCtrl.Instance.MainState);
		NoErrors();
	}

	[Fact]
	public void SettingsAreSavedAppliedAndKeptAfterARestart()
	{
		Boot();
		_canvas.EnterConfigPanel();
		Engine.Frame();
		// Each toggle applies as soon as it changes, as the asserts right after show.
		_canvas.PanelConfig.GetComponentInChildren<ToggleBGMMute>().UIToggle.isOn = true;
		_canvas.PanelConfig.GetComponentInChildren<ToggleDynamicJoystick>().UIToggle.isOn = true;
		_canvas.PanelConfig.GetComponentInChildren<ToggleVibrate>().UIToggle.isOn = false;
		_canvas.PanelConfig.OpenLanguageSelect();
		// The language is stored under the LocalizationLanguage key, which is read back after the
		// restart.
		_canvas.PanelConfig.SetLanguage("Chinese");

		Assert.True(GameBGMCtrl.Instance.CurrentPlay.mute);
		Assert.True(_canvas.PanelGamePlay.FloatJoysticks[0].activeSelf);
		Assert.False(ToggleVibrate.IsUsingVibrate());
		// After a language is chosen the panel is back on its base settings.
		Assert.True(_canvas.PanelConfig.BaseThings.activeSelf);

		// A new program on the same save must show the same settings.
		Restart();
		Assert.True(GameBGMCtrl.Instance.CurrentPlay.mute);
		Assert.Equal("Chinese", PlayerPrefs.GetString("LocalizationLanguage"));
		_canvas.EnterConfigPanel();
		Engine.Frame();
		Assert.True(_canvas.PanelConfig.GetComponentInChildren<ToggleBGMMute>().UIToggle.isOn);
		Assert.True(_canvas.PanelConfig.GetComponentInChildren<ToggleDynamicJoystick>().UIToggle.isOn);
		Assert.False(_canvas.PanelConfig.GetComponentInChildren<ToggleVibrate>().UIToggle.isOn);
		NoErrors();
	}

	[Fact]
	public void TheMenuMusicOnceStoppedPlaysAgainWhenTheMenuAsksForIt()
	{
		Boot();
		// The same AudioSource is kept and checked to play again once the main panel is entered.
		AudioSource music = GameBGMCtrl.Instance.CurrentPlay;
		Assert.Equal("MainMenu", music.name);
		GameBGMCtrl.Instance.StopCurrentPlay();
		_canvas.EnterMainPanel();
		Assert.True(music.isPlaying);
		NoErrors();
	}

	[Fact]
	public void TheSettingsShowTheBannerWhileOneIsReady()
	{
		Boot();
		_canvas.EnterConfigPanel();
		// With no banner ready the settings show none.
		Assert.Null(Advertisement.Banner.StandInShown);
		_canvas.EnterMainPanel();

		// Once one is ready, opening the settings shows it and leaving them hides it.
		Advertisement.StandInReadyAd("banner");
		_canvas.EnterConfigPanel();
		Engine.Frame();
		Assert.Equal("banner", Advertisement.Banner.StandInShown);
		_canvas.EnterMainPanel();
		Assert.Null(Advertisement.Banner.StandInShown);
		NoErrors();
	}

	[Fact]
	public void TheEndlessButtonCanBeTappedRightAfterANormalPass()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		Boot();
		// The true argument finds the lock even before its panel is active.
		EndlessLockCtrl endless = _canvas.PanelGuardSubMode.ModeSelect.GetComponentInChildren<EndlessLockCtrl>(true);
		_canvas.EnterGuardSubModePanel();
		Engine.Frame();
		// With only the tutorial passed the Endless button cannot be tapped.
		Assert.False(endless.Btn.interactable);

		// what the last Normal level saves when it is passed
		GameStatistic.SaveAddition(GameStatistic.EItem.PassNormalCnt, 1);
		// Leaving and entering the panel again makes it re-read the saved Normal pass.
		_canvas.EnterMainPanel();
		_canvas.EnterGuardSubModePanel();
		Engine.Frame();
		Assert.False(endless.LockGO.activeSelf);
		Assert.True(endless.Btn.interactable);
		NoErrors();
	}

	[Fact]
	public void StoryAndCreditsOpenStepAndClose()
	{
		Boot();
		_canvas.EnterConfigPanel();
		_canvas.PanelConfig.OpenCredit();
		Assert.True(_canvas.PanelCredit.gameObject.activeSelf);
		// Frames of 0.1 s for the credits' delay, duration and half a second more; closing them
		// returns to the settings.
		Engine.Run(_canvas.PanelCredit.Delay + _canvas.PanelCredit.Duration + 0.5f, 0.1f);
		Assert.False(_canvas.PanelCredit.gameObject.activeSelf);
		Assert.True(_canvas.PanelConfig.gameObject.activeSelf);

		// the end of a Normal run: the story stops time over the credits, steps by itself or by a tap
		_canvas.PanelPass.OpenPanel();
		// The Normal finish opens the story with time stopped.
		_canvas.PanelPass.ShowAsNormalFinish();
		Engine.Frame();
		Assert.Equal(0f, Time.timeScale);
		// After its automatic delay the story is still open; ShowNextStep then closes it and puts
		// time scale back to 1.
		Engine.Run(_canvas.PanelStory.AutoNextDelay + 0.5f);
		Assert.True(_canvas.PanelStory.gameObject.activeSelf);
		_canvas.PanelStory.ShowNextStep();
		Assert.False(_canvas.PanelStory.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// The credits that follow close onto the main panel.
		Engine.Run(_canvas.PanelCredit.Delay + _canvas.PanelCredit.Duration + 0.5f, 0.1f);
		Assert.False(_canvas.PanelCredit.gameObject.activeSelf);
		Assert.True(_canvas.PanelMain.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void WithNoPlaysLeftARestartOffersTheVideoRefillWhichNeedsAReadyAd()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		Boot();
		UIArcadeModeOptionCtrl options = OpenArcadeOptions();
		// A fresh save shows five plays of five.
		Assert.Equal("5/5", options.TxtPowerNum.text);
		options.Play();
		Engine.Run(1f);
		GameObject run = GamePlayCtrl.Instance.GamePlay;
		for (int i = 0; i < 5; i++)
		{
			// Five plays spent leave none.
			PlayLimitMgr.Instance.CostPL();
		}

		// With no plays left RestartGame opens the power purchase, and the run object stays the
		// same.
		GamePlayCtrl.Instance.RestartGame();
		Assert.True(_canvas.PowerPurchaseCtrl.gameObject.activeSelf);
		Assert.Equal("+5", _canvas.PowerPurchaseCtrl.PowerVideoAward.text);
		// No video is ready: the alert shows, nothing is refilled and the panel stays open.
		_canvas.PowerPurchaseCtrl.WatchVideo();
		Assert.Equal(JsonLocalization.GetLanText("ad_no_ready"), _canvas.TipAlert.AlertInfo.text);
		Assert.Equal(0, PlayLimitMgr.Instance.GetLeftPL());
		Assert.True(_canvas.PowerPurchaseCtrl.gameObject.activeSelf);

		Monetization.StandInReadyAd("rewardedVideo");
		// With a video ready the refill gives five plays and closes the panel; only the next
		// RestartGame replaces the run.
		_canvas.PowerPurchaseCtrl.WatchVideo();
		Assert.Equal(5, PlayLimitMgr.Instance.GetLeftPL());
		Assert.False(_canvas.PowerPurchaseCtrl.gameObject.activeSelf);
		Assert.Same(run, GamePlayCtrl.Instance.GamePlay);
		GamePlayCtrl.Instance.RestartGame();
		Engine.Run(1f);
		Assert.NotSame(run, GamePlayCtrl.Instance.GamePlay);
		NoErrors();
	}

	[Fact]
	public void TheArcadeOptionsGiftShowsItsAmountAfterTwoMinutesAndItsVideoPaysIt()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		Boot();
		Monetization.StandInReadyAd("rewardedVideo");
		UIArcadeModeOptionCtrl options = OpenArcadeOptions();
		// Right after opening, the gift button is hidden.
		Assert.False(options.ADGiftButton.activeSelf);
		// the paid character is offered for the free play meanwhile
		Focus<UICharactorOption>(options.CharactorFocus, o => o.Charactor == ArcadeLevelModeCtrl.ECharactor.Gambler);
		Assert.True(options.FreePlayArea.activeSelf);

		// 120 s in half-second frames, after which the gift shows its positive amount.
		Engine.Run(120f, 0.5f);
		int amount = ADUtil.Instance.GetCurrentTGiftAwardAmt();
		Assert.True(amount > 0);
		Assert.True(options.ADGiftButton.activeSelf);
		ButtonTGift gift = options.ADGiftButton.GetComponent<ButtonTGift>();
		Assert.Equal("+" + amount, gift.TxtAwardAmt.text);

		int stars = GameGlobalData.StarAmount;
		// Tapping the gift adds its amount once and hides the button a second later.
		options.ADGiftButton.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(stars + amount, GameGlobalData.StarAmount);
		Engine.Run(1f);
		Assert.False(options.ADGiftButton.activeSelf);

		// the gift took the one video: Play spends the free play without one, and the character's
		// star cost shows in place of the free play
		options.Play();
		// With the video used up, Play shows the no-ad alert, and the character's star cost shows
		// instead of the free play.
		Assert.Equal(JsonLocalization.GetLanText("ad_no_ready"), _canvas.TipAlert.AlertInfo.text);
		Assert.False(options.FreePlayArea.activeSelf);
		Assert.True(options.HasCostPlay.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ARestartWhileTheRunIsOnScreenLogsNoError()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		Boot();
		OpenArcadeOptions().Play();
		// Three seconds into the run before the restart.
		Engine.Run(3f);
		GameObject run = GamePlayCtrl.Instance.GamePlay;

		// frames of 0.1 s: the old guard's LED check (every 0.05 s) comes due before the new run loads
		GamePlayCtrl.Instance.RestartGame();
		// Frames of 0.1 s; the run object must be replaced and no error logged.
		Engine.Run(1f, 0.1f);
		Assert.NotSame(run, GamePlayCtrl.Instance.GamePlay);
		NoErrors();
	}

	[Fact]
	public void TheNoAdsPurchaseStaysUnpaid()
	{
		// the tenth counted play brings the purchase prompt
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		// With these counters, opening the Arcade options brings the purchase prompt; five seconds
		// later nothing is paid and the prompt is still open.
		GameStatistic.SaveAddition(GameStatistic.EItem.PlayTimes, 11);
		Boot();
		Assert.True(_canvas.PanelMain.NoADsBtn.activeSelf);
		OpenArcadeOptions();
		Assert.True(_canvas.GamePurchaseCtrl.gameObject.activeSelf);
		Engine.Run(5f);

		Assert.False(ADUtil.IsNoAdsPurchased());
		Assert.True(_canvas.GamePurchaseCtrl.gameObject.activeSelf);
		_canvas.GamePurchaseCtrl.Close();
		_canvas.EnterMainPanel();
		Assert.True(_canvas.PanelMain.NoADsBtn.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheRatePromptComesAfterOpensAndPlaysNeverAgainOnceRefusedAndShareHandsOnItsText()
	{
		// Counters saved before boot; the prompt shows after 60 s and a return to the main panel,
		// and SetNeverShow keeps it away after a restart.
		GameStatistic.SaveAddition(GameStatistic.EItem.GameAppOpenCnt, 1);
		GameStatistic.SaveAddition(GameStatistic.EItem.PlayTimes, 4);
		Boot();
		Assert.False(_canvas.RateC.gameObject.activeSelf);
		Engine.Run(60f, 0.5f);
		_canvas.EnterConfigPanel();
		_canvas.EnterMainPanel();
		Assert.True(_canvas.RateC.gameObject.activeSelf);
		_canvas.RateC.SetNeverShow();

		Restart();
		Engine.Run(60f, 0.5f);
		_canvas.EnterConfigPanel();
		_canvas.EnterMainPanel();
		Assert.False(_canvas.RateC.gameObject.activeSelf);

		// After one frame the shared text is the localized share text and the shared file exists.
		_canvas.ShareMe();
		Engine.Frame();
		Assert.Equal(JsonLocalization.GetLanText("panel_share_text"), NativeShare.LastSharedText);
		Assert.True(File.Exists(NativeShare.LastSharedFile));
		NoErrors();
	}

	[Fact]
	public void StatisticsShowTheSavedCounters()
	{
		// The counter is saved before boot, so the statistics row reads it as "KillNum: 12".
		GameStatistic.SaveAddition(GameStatistic.EItem.KillNum, 12);
		Boot();
		_canvas.EnterConfigPanel();

		StatDispItem kills = Array.Find(_canvas.PanelConfig.GetComponentsInChildren<StatDispItem>(), s => s.DispItem == GameStatistic.EItem.KillNum);
		Assert.Equal("KillNum: 12", kills.Txt.text);
		NoErrors();
	}
}
