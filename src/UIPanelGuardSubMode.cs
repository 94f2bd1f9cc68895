/*
 * Guard sub-mode panel that switches among mode select, arcade options and endless mode by showing
 * exactly one of the three children. It shows a banner ad after more than ten finished plays while
 * ads are in use, and hides it when the panel is disabled. It can also start the arcade tutorial
 * or, through repeated taps, jump to a boss level in developer mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelGuardSubMode : UIPanel {

	public GameObject ModeSelect;
	public UIArcadeModeOptionCtrl ArcadeModeCtrl;
	public UIEndlessModeCtrl EndlessModeCtrl;
	public UIScrollFocus PlayModeScrollFocus;

	int _boss1DevCnt = 0;
	int _bossFinalDevCnt = 0;

	protected override void OnEnable()
	{
		base.OnEnable ();
		// Every reopening returns to mode select, whichever child was last shown.
		ShowAsModeSelect ();

		if (ADUtil.IsUsingAD ())
		{
			var finishedPlays = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
			finishedPlays--;

			// The stat minus one is the count of finished plays, so the banner needs a stat of 12
			// or more.
			if(finishedPlays>10)
			{
				MonoSingleton<ADUtil>.Instance.ShowBannerAD();
			}
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable ();

		if(ADUtil.IsUsingAD())
		{
			MonoSingleton<ADUtil>.Instance.HideBannerAD();
		}
	}

	public void Start()
	{
	}

	public void ShowAsModeSelect()
	{
		ModeSelect.gameObject.SetActive (true);
		ArcadeModeCtrl.gameObject.SetActive (false);
		EndlessModeCtrl.gameObject.SetActive (false);
	}

	public void ShowAsDefenseOptionSelect()
	{
		ModeSelect.gameObject.SetActive (false);
		ArcadeModeCtrl.gameObject.SetActive (true);
		EndlessModeCtrl.gameObject.SetActive (false);
	}

	public void ShowEndlessMode()
	{
		ModeSelect.gameObject.SetActive(false);
		ArcadeModeCtrl.gameObject.SetActive (false);
		EndlessModeCtrl.gameObject.SetActive (true);
	}

	public void StartAsTutorial()
	{
		// The tutorial always starts on Normal with the Hunk character.
		MonoSingleton<GamePlayCtrl>.Instance.ArcadeDifficulty = ArcadeLevelModeCtrl.EDifficulty.Normal;
		MonoSingleton<GamePlayCtrl>.Instance.ArcadeCharactor = ArcadeLevelModeCtrl.ECharactor.Hunk;

		MonoSingleton<GamePlayCtrl>.Instance.ArcadeShouldGoTutorial = true;

		MonoSingleton<GamePlayCtrl>.Instance.StartGame (GameDef.EGamePlayMode.Arcade);
	}

	public void GoBoss1Dev()
	{
		_boss1DevCnt++;
		// Twenty calls start Normal arcade at level 12 in developer mode, and the count goes back
		// to zero. The count lives only on this instance and is not saved.
		if (_boss1DevCnt >= 20) {
			_boss1DevCnt = 0;
			MonoSingleton<GamePlayCtrl>.Instance.Dev.DevMode = DevCtrl.EDevMode.ArcadeModeDev;
			MonoSingleton<GamePlayCtrl>.Instance.Dev.Difficulty = ArcadeLevelModeCtrl.EDifficulty.Normal;
			MonoSingleton<GamePlayCtrl>.Instance.Dev.ArcadeStartLevel = 12;
			MonoSingleton<GamePlayCtrl>.Instance.StartGame (GameDef.EGamePlayMode.Arcade);
		}
	}

	public void GoBossFinalDev()
	{
		_bossFinalDevCnt++;
		// Same twenty-call rule as GoBoss1Dev, but it starts Hard at level 17.
		if (_bossFinalDevCnt >= 20) {
			_bossFinalDevCnt = 0;
			MonoSingleton<GamePlayCtrl>.Instance.Dev.DevMode = DevCtrl.EDevMode.ArcadeModeDev;
			MonoSingleton<GamePlayCtrl>.Instance.Dev.Difficulty = ArcadeLevelModeCtrl.EDifficulty.Hard;
			MonoSingleton<GamePlayCtrl>.Instance.Dev.ArcadeStartLevel = 17;
			MonoSingleton<GamePlayCtrl>.Instance.StartGame (GameDef.EGamePlayMode.Arcade);
		}
	}

}
