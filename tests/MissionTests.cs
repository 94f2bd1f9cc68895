// Mission mode on the scene that example/ builds: a mission started from the mission list runs its
// waves to the complete panel and its score, the next mission starts from that panel, and the list
// shows the saved scores; a wave's spawner brings its total.
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	static int StarsOn(TwoStateItemCtrl row)
	{
		return row.Items.Count(s => s.State == TwoStateItem.EState.On);
	}

	static MissionCtrl RunningMission()
	{
		Assert.True(Engine.RunUntil(() => GamePlayCtrl.Instance.MissionMode != null && GamePlayCtrl.Instance.MissionMode.CurrMission != null, 5f));
		Engine.Frame();
		return GamePlayCtrl.Instance.MissionMode.CurrMission;
	}

	/// <summary>Each enemy dies as it comes, until the mission's waves are over.</summary>
	static void ClearMission()
	{
		Assert.True(Engine.RunUntil(() =>
		{
			foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>())
			{
				if (!enemy.HasDead())
				{
					enemy.OnDead(null);
				}
			}
			return UICanvas.Instance.PanelMissionComplete.gameObject.activeSelf;
		}, 30f));
	}

	[Fact]
	public void AMissionFromTheListRunsToItsScoreAndTheNextStartsFromTheCompletePanel()
	{
		BootToMenu();
		UICanvas canvas = UICanvas.Instance;
		UIMissionItem[] items = canvas.PanelMissions.MissionBlockGrids.GetComponentsInChildren<UIMissionItem>(true);
		canvas.PanelMain.OpenMissionPanel();
		Engine.Frame();
		Assert.True(items[0].Btn.interactable);
		Assert.False(items[1].Btn.interactable);

		items[0].Btn.onClick.Invoke();
		Assert.Equal(1, RunningMission().MissionNumber);
		GamePlayCtrl.Instance.Player.OnHit((Enemy)null);
		ClearMission();
		// two HP left is two stars; the award and a star for each enemy are the stars got
		Assert.Equal("Mission 1", canvas.PanelMissionComplete.TxtMissionNumber.text);
		Assert.Equal("+7", canvas.PanelMissionComplete.TxtGetStarNumber.text);
		Assert.Equal(2, StarsOn(canvas.PanelMissionComplete.MissionScoreStarCtrl));
		Assert.True(canvas.PanelMissionComplete.NextMissionBtn.activeSelf);

		canvas.PanelMissionComplete.NextMission();
		Assert.Equal(2, RunningMission().MissionNumber);
		Assert.False(canvas.PanelMissionComplete.gameObject.activeSelf);
		Assert.Equal(7, GameGlobalData.StarAmount);
		// mission 2 teaches the guard's shield and light on the first hit
		GamePlayCtrl.Instance.Player.OnHit((Enemy)null);
		Engine.Run(1.2f);
		Assert.True(canvas.TutorialCtrl.GetTutorialMaskByName("Mission2SelfProtection").gameObject.activeSelf);
		Assert.True(canvas.TutorialCtrl.GetTutorialMaskByName("Mission2Led").gameObject.activeSelf);
		canvas.TutorialCtrl.CloseAll();
		ClearMission();

		canvas.EnterMissionPanel();
		Engine.Frame();
		Assert.Equal(new[] { 2, 2, 0 }, items.Take(3).Select(i => StarsOn(i.Scores)).ToArray());
		Assert.True(items[2].Btn.interactable);
		Assert.Equal(14, GameGlobalData.StarAmount);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	[Fact]
	public void AWavesSpawnerBringsItsTotalAndNoMore()
	{
		BootToMenu();
		// mission 1's wave with its spawner as the component's defaults have it: a hundred enemies
		// in a second
		EnemySpawnerStyle02 spawner = GamePlayCtrl.Instance.GamePlayPrefab.GetComponentInChildren<MissionWaveList>(true).transform.Find("missions_1").GetComponentInChildren<EnemySpawnerStyle02>(true);
		spawner.TotalAmount = 100;
		spawner.SpwarnDuration = 1f;
		UICanvas.Instance.PanelMain.OpenMissionPanel();
		Engine.Frame();
		UICanvas.Instance.PanelMissions.MissionBlockGrids.GetComponentsInChildren<UIMissionItem>(true)[0].Btn.onClick.Invoke();
		RunningMission();
		Engine.Run(1.5f);
		Assert.Equal(100, Object.FindObjectsOfType<Enemy>().Length);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}
}
