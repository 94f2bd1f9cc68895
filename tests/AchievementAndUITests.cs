// Achievements and the in-play UI on the start's scene: an achievement got during a run and listed
// by the menu's panel (a quit run's unsaved counts left out); in a new player's tutorial a hit that
// flashes the damage overlay, lowers the HP pips and opens the injured mask until CloseAll; in an
// Arcade run a star gain's floating row and a third skill replacing the one chosen to go.
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots the game to its menu itself, so the saved statistics it sets decide whether play
/// starts in the tutorial or in an Arcade run.
/// </summary>
public class AchievementAndUITests : GameTest
{
	[Fact]
	public void AHitInTheTutorialFlashesTheOverlayLowersThePipsAndOpensTheInjuredMaskUntilCloseAll()
	{
		BootToMenu();
		UICanvas ui = UICanvas.Instance;
		// the tutorial's guard is the Hunk, five HP; play goes on when the story is over
		ui.PanelMain.OpenSubModePanel();
		Engine.Run(0.5f);
		Assert.True(Engine.RunUntil(() => Time.timeScale > 0f, 20f));
		// Nothing was saved as a passed tutorial before the boot, so the sub mode panel starts the
		// tutorial.
		Assert.True(GamePlayCtrl.Instance.ArcadeLevelMode.IsTutorial);
		TwoStateItemCtrl pips = ui.PanelGamePlay.HPArea.HPItemsCtrl;
		UIOnDamageEffect overlay = ui.PanelGamePlay.OnDamageEffect;
		// The mask is looked up by its name, and the test checks that it is closed before the hit.
		TutorialMask injured = ui.TutorialCtrl.GetTutorialMaskByName("OnInjured");
		Assert.False(overlay.gameObject.activeSelf);
		Assert.False(injured.gameObject.activeSelf);

		GamePlayCtrl.Instance.Player.OnHit((Enemy)null);
		// Each pip's state is read as an int, so only the fifth of the five pips is off after one
		// hit.
		Assert.Equal(new[] { 1, 1, 1, 1, 0 }, pips.Items.Select(i => (int)i.State));
		Assert.True(pips.Items[4].OffGO.activeSelf);
		Assert.False(pips.Items[4].OnGO.activeSelf);
		Assert.True(overlay.gameObject.activeSelf);
		Engine.Run(0.3f);
		// 0.3 s after the hit the overlay is still shown, with its alpha at 0.5 to two decimals.
		Assert.Equal(0.5f, overlay.Img.color.a, 2);
		Assert.True(injured.gameObject.activeSelf);
		// By 1.4 s after the hit the overlay has hidden itself, while the injured mask stays open
		// until CloseAll.
		Engine.Run(1.1f);
		Assert.False(overlay.gameObject.activeSelf);

		ui.TutorialCtrl.CloseAll();
		Assert.False(injured.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void InAnArcadeRunAStarGainFloatsARowAndAThirdSkillReplacesTheOneChosenToGo()
	{
		// Saving the tutorial as passed before the boot lets StartArcade begin a plain Arcade run.
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		BootToMenu();
		UICanvas ui = UICanvas.Instance;
		Program.UseFloatingStick();
		Program.StartArcade();
		UIMoneyStarDisp disp = ui.PanelGamePlay.MoneyStarDisp;

		GamePlayCtrl.Instance.AddMoneyStar(50);
		// One gain makes exactly one floating row; Single fails if there are none or two.
		UIMoneyStarDispRow row = disp.GetComponentsInChildren<UIMoneyStarDispRow>().Single();
		Assert.Equal("+50", row.TxtAmount.text);
		// The row shows the gain with a plus sign and the display shows the total, both 50 from a
		// start of zero.
		Assert.Equal("50", disp.TxtAmount.text);
		float startY = row.transform.localPosition.y;
		Engine.Run(0.5f);
		Assert.True(row.transform.localPosition.y > startY);
		Engine.Run(0.6f);
		// By 1.1 s the row has been destroyed, which the null comparison on the destroyed object
		// reports.
		Assert.True(row == null);

		// both slots full: the third skill taken opens the switch, whose tap sends the chosen one
		GuardPlayerSkillPackage skills = GamePlayCtrl.Instance.Player.SkillPackage;
		SkillItem flashLight = new SIFlashLight();
		SkillItem saw = new SICircularSaw();
		// Running the effect of new items fills the slots in order, flash light into slot 0 and
		// saw into slot 1, as the heads below confirm.
		flashLight.RunEffect();
		saw.RunEffect();
		Program.ClearWave();
		ui.PanelChooseItem.ShowSkillItems();
		Engine.Frame();
		UITabHead offered = ui.PanelChooseItem.TabCtrl.TabHeads.First(h => h != null);
		offered.ButtProp.onClick.Invoke();
		// The first tap only selects the offered skill and the second takes it, which opens the
		// switch because both slots are full.
		offered.ButtProp.onClick.Invoke();
		Engine.Frame();
		UIPanelChooseItemSkillSwitch switchPanel = ui.PanelChooseItem.PanelChooseItemSkillSwitch;
		Assert.True(switchPanel.gameObject.activeSelf);
		Item third = ((UIItem)offered).theItem;
		Assert.Same(third, switchPanel.NewItem.theItem);
		UIItem[] heads = switchPanel.TabCtrl.TabHeads.Cast<UIItem>().ToArray();
		// The switch lists the held skills by slot, slot 0 first.
		Assert.Equal(new Item[] { flashLight, saw }, heads.Select(h => h.theItem));

		heads[1].ButtProp.onClick.Invoke();
		// Tapping the second head sends the saw away: the flash light keeps slot 0 and the new
		// skill takes slot 1 along with the skill it gives.
		Assert.Same(flashLight, skills.Slot0Item);
		Assert.Same(third, skills.Slot1Item);
		Assert.Same(((SkillItem)third).GetSkill(), skills.Slot1);
		Assert.False(switchPanel.gameObject.activeSelf);
		NoErrors();
	}
}

public class AchievementSceneTests : GameTest
{
	[Fact]
	public void GoalReachedInARunShowsItsTipOnceAndTheMenuPanelListsIt()
	{
		BootToMenu();
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		// 49 saved passes plus the level cleared below make 50, the count the Veteran tip asks
		// for.
		GameStatistic.SaveAddition(GameStatistic.EItem.LevelPassCnt, 49);
		GameStatistic.SaveAddition(GameStatistic.EItem.DeadCnt, 3);
		UICanvas ui = UICanvas.Instance;
		Program.UseFloatingStick();
		Program.StartArcade();
		Program.ClearWave();

		UIAchGotTipItem tip = Assert.Single(ui.AchGotTipCtrl.CloneToPut.GetComponentsInChildren<UIAchGotTipItem>());
		Assert.Equal("Veteran", tip.Name.text);
		Assert.Equal("Clear 50 levels in total.", tip.Desc.text);
		// After 7 s the tip has removed itself from its list.
		Engine.Run(7f);
		Assert.Equal(0, ui.AchGotTipCtrl.CloneToPut.childCount);

		ui.PanelGamePlay.OpenPausePanel();
		ui.PanelPause.Exit();
		ui.EnterMainPanel();
		ui.EnterAchievementPanel();
		Engine.Frame();
		// One achievement got out of 29.
		Assert.Equal("1 / 29", ui.PanelAchievement.TotalProgressTxt.text);
		Assert.True(ui.PanelAchievement.AllNotGotAchListCtrl.gameObject.activeSelf);
		UIAchNotGotItem[] notGot = ui.PanelAchievement.AllNotGotAchListCtrl.CloneToPut.GetComponentsInChildren<UIAchNotGotItem>();
		Assert.DoesNotContain(notGot, n => n.AchItem.Id == "level_pass");
		// The three saved deaths show against a goal of 10 while the achievement is not yet got.
		Assert.Equal("3 / 10", notGot.Single(n => n.AchItem.Id == "dead").ProgressTxt.text);
		// An achievement not yet got may show its name as "???".
		Assert.Equal("???", notGot.Single(n => n.AchItem.Id == "silver_bullet").Name1.text);
		ui.PanelAchievement.ShowHasGot();
		UIAchGotItem got = Assert.Single(ui.PanelAchievement.AllGotAchListCtrl.CloneToPut.GetComponentsInChildren<UIAchGotItem>());
		Assert.Equal("Veteran", got.Name1.text);
		// A got achievement's icon is drawn at full white.
		Assert.Equal(Color.white, got.Icon.color);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterARunIsQuitTheMenuPanelShowsOnlyTheSavedCount()
	{
		BootToMenu();
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		// Three saved kills; the kill in the run below would make four if the run were saved.
		GameStatistic.SaveAddition(GameStatistic.EItem.KillNum, 3);
		UICanvas ui = UICanvas.Instance;
		Program.StartArcade();
		Assert.True(Engine.RunUntil(() => GamePlayCtrl.Instance.EnemyParent.GetComponentInChildren<Enemy>() != null, 60f));
		GamePlayCtrl.Instance.EnemyParent.GetComponentInChildren<Enemy>().OnDead(null);

		// quit mid-level: the run's kill is never saved
		ui.PanelGamePlay.OpenPausePanel();
		ui.PanelPause.Exit();
		ui.EnterAchievementPanel();
		Engine.Frame();
		UIAchNotGotItem[] notGot = ui.PanelAchievement.AllNotGotAchListCtrl.CloneToPut.GetComponentsInChildren<UIAchNotGotItem>();
		Assert.Equal("3 / 500", notGot.Single(n => n.AchItem.Id == "kill_num").ProgressTxt.text);
		// The stored statistic agrees with the panel: the quit run added nothing.
		Assert.Equal(3, GameStatistic.GetStatNumber(GameStatistic.EItem.KillNum));
		Assert.Empty(Engine.Errors);
	}
}
