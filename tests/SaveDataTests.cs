using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void StatisticsAndStarsAreSavedAndReadBack()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PlayTimes, 2);
		GameStatistic.SaveAddition(GameStatistic.EItem.PlayTimes, 3);
		GameGlobalData.AddStars(10);
		PlayerPrefs.Save();
		Application.persistentDataPath = Application.persistentDataPath;	// drops the cache: values come back from the file

		Assert.Equal(5, GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes));
		Assert.False(GameGlobalData.CostStars(11));
		Assert.Equal(10, GameGlobalData.StarAmount);
		Assert.True(GameGlobalData.CostStars(4));
		Assert.Equal(6, GameGlobalData.StarAmount);
	}

	[Fact]
	public void LocalisedTextsTakeTheirParameterInBothLanguages()
	{
		string en = JsonLocalization.GetLanText("death_tip_this_level_times", "3");
		JsonLocalization.SetUseLan("Chinese");
		string zh = JsonLocalization.GetLanText("death_tip_this_level_times", "3");

		Assert.Contains("3", en);
		Assert.DoesNotContain("{{0}}", en);
		Assert.Contains("3", zh);
		Assert.NotEqual(en, zh);
		Assert.Equal("_null_", JsonLocalization.GetLanText("no_such_key"));
	}

	[Fact]
	public void PlayLimitIsSpentAndRefillsAfterItsCountdown()
	{
		PlayLimitMgr pl = new GameObject("PlayLimitMgr").AddComponent<PlayLimitMgr>();
		Assert.Equal(5, pl.GetPLInfo().LeftPL);
		for (int i = 0; i < 5; i++)
		{
			Assert.True(pl.CostPL());
		}
		Assert.False(pl.CostPL());
		Assert.False(pl.CanPlayByLimit());

		// half an hour after the countdown started, one play is back
		PlayerPrefs.SetInt("PL_COUNTDOWN_START_AT", pl.GetCountdownStartAt() - 30 * 60);
		Assert.Equal(1, pl.GetPLInfo().LeftPL);
		Assert.True(pl.CanPlayByLimit());
	}
}
