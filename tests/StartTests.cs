// The start's scene and play (example/): an Arcade run started from the menu, aimed with the
// floating stick and fired at, clears its first wave.
using StandIn;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void AnArcadeRunFromTheMenuClearsItsFirstWave()
	{
		BootToMenu();
		// a player who passed the tutorial in an earlier run, as the game saves it
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		Program.UseFloatingStick();
		Program.StartArcade();
		Program.ClearWave();

		Assert.True(UICanvas.Instance.PanelChooseItem.gameObject.activeSelf);
		Assert.True(GamePlayCtrl.Instance.EnemyParent.HasAllDead());
		Assert.Equal(1, GameStatistic.GetStatNumber(GameStatistic.EItem.LevelPassCnt));
		Assert.True(GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime > 0);
		Assert.Empty(Engine.Errors);
	}
}
