/*
 * Checks that saved data is read back: two statistic additions that sum, stars spent only when
 * enough remain, a localised text with its parameter in two languages and a missing key, and the
 * play limit giving one play back forty minutes into its countdown.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void StatisticsAndStarsAreSavedAndReadBack()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PlayTimes, 2);
		// The additions of 2 and 3 add up to the 5 read back below.
		GameStatistic.SaveAddition(GameStatistic.EItem.PlayTimes, 3);
		GameGlobalData.AddStars(10);
		PlayerPrefs.Save();
		Application.persistentDataPath = Application.persistentDataPath;	// drops the cache: values come back from the file

		Assert.Equal(5, GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes));
		// Asking for 11 of 10 stars fails and leaves the amount as it is; spending 4 then leaves
		// 6.
		Assert.False(GameGlobalData.CostStars(11));
		Assert.Equal(10, GameGlobalData.StarAmount);
		Assert.True(GameGlobalData.CostStars(4));
		Assert.Equal(6, GameGlobalData.StarAmount);
	}

	[Fact]
	public void LocalisedTextsTakeTheirParameterInBothLanguages()
	{
		string en = JsonLocalization.GetLanText("death_tip_this_level_times", "3");
		// The English text is taken before the switch, so the two texts can be compared.
		JsonLocalization.SetUseLan("Chinese");
		string zh = JsonLocalization.GetLanText("death_tip_this_level_times", "3");

		Assert.Contains("3", en);
		Assert.DoesNotContain("{{0}}", en);
		Assert.Contains("3", zh);
		Assert.NotEqual(en, zh);
		Assert.Equal("_null_", JsonLocalization.GetLanText("no_such_key"));
	}

	[Fact]
	public void ASpentPlayComesBackHalfAnHourAfterTheCountdownStarted()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		BootToMenu();
		UICanvas.Instance.EnterGuardSubModePanel(true);
		Engine.Run(0.5f);
		UIArcadeModeOptionCtrl options = UICanvas.Instance.PanelGuardSubMode.ArcadeModeCtrl;
		// Five costs spend every play, which shows as 0/5 once a second has run.
		for (int i = 0; i < 5; i++)
		{
			PlayLimitMgr.Instance.CostPL();
		}
		Engine.Run(1f);
		Assert.Equal("0/5", options.TxtPowerNum.text);

		// forty minutes after the countdown started: one play back, the next in twenty minutes
		PlayerPrefs.SetInt("PL_COUNTDOWN_START_AT", PlayLimitMgr.Instance.GetCountdownStartAt() - 40 * 60);
		Engine.Run(1f);
		Assert.Equal("1/5", options.TxtPowerNum.text);
		// Either 19:5x or 20:00 passes, since the second that ran can tick the twenty-minute wait
		// down.
		Assert.Matches(@"^\((19:5\d|20:00)\)$", options.TxtPowerRegenTimer.text);
		Assert.True(PlayLimitMgr.Instance.CanPlayByLimit());
		NoErrors();
	}
}
