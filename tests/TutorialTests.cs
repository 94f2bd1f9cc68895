// The tutorial on the start's scene: a new player's arcade entry plays the story
// and the four tutorial levels, each item choice shown with its mask, and the pass counts.
using System;
using StandIn;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void ANewPlayersArcadeEntryPlaysTheTutorialAndCountsItsPass()
	{
		BootToMenu();
		UICanvas ui = UICanvas.Instance;
		Program.UseFloatingStick();

		ui.PanelMain.OpenSubModePanel();
		Engine.Run(0.5f);
		Assert.True(GamePlayCtrl.Instance.ArcadeLevelMode.IsTutorial);
		Assert.True(ui.PanelStory.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.IsType<TutorialWaveCtrl>(GamePlayCtrl.Instance.ArcadeLevelMode.CurrentLevelCtrl.Waves[0]);
		Action[] categories = { ui.PanelChooseItem.ShowGunItems, ui.PanelChooseItem.ShowSkillItems, ui.PanelChooseItem.ShowAbilityItems };
		string[] masks = { "ChooseGun", "ChooseSkill", "ChooseAbility" };
		for (int level = 1; level <= 3; level++)
		{
			Program.ClearWave();
			Assert.True(ui.TutorialCtrl.GetTutorialMaskByName(masks[level - 1]).gameObject.activeSelf);
			Program.ChooseItem(categories[level - 1]);
		}
		Program.ClearWave();

		Assert.True(ui.PanelPass.TutorialThings.activeInHierarchy);
		Assert.Equal(1, GameStatistic.GetStatNumber(GameStatistic.EItem.PassTutorialCnt));
		ui.EnterMainPanel();
		ui.PanelMain.OpenSubModePanel();
		Assert.True(ui.PanelGuardSubMode.gameObject.activeSelf);
		Assert.Empty(Engine.Errors);
	}
}
