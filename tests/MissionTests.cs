// Mission mode on the scene that example/ builds: a mission started from the mission list runs its
// waves to the complete panel and its score, the next mission starts from that panel, and the list
// shows the saved scores.
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>Three score stars in a row, as the scene's star rows hold them.</summary>
	static TwoStateItemCtrl Stars(TwoStateItemCtrl row)
	{
		for (int i = 0; i < 3; i++)
		{
			var star = new GameObject("Star");
			star.transform.SetParent(row.transform, false);
			star.AddComponent<TwoStateItem>();
			Engine.Fill(star);
		}
		row.SetInitItems(row.transform, 3);
		return row;
	}

	static int StarsOn(TwoStateItemCtrl row)
	{
		return row.Items.Count(s => s.State == TwoStateItem.EState.On);
	}

	/// <summary>An entry of the mission list's grid.</summary>
	static UIMissionItem MissionItem(Transform grid)
	{
		var go = new GameObject("UIMissionItem");
		go.transform.SetParent(grid, false);
		UIMissionItem item = go.AddComponent<UIMissionItem>();
		Engine.Fill(go);
		Stars(item.Scores);
		return item;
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
		GameScenes.Boot();
		Assert.True(Engine.RunUntil(() => Engine.CurrentScene == 1 && GameMainCtrl.Instance.MainState == GameMainCtrl.EMainState.MainMenu, 10f));
		UICanvas canvas = UICanvas.Instance;
		// mission 1 awards five stars, mission 2 is the same again
		Transform missions = GamePlayCtrl.Instance.GamePlayPrefab.GetComponentInChildren<MissionWaveList>(true).transform;
		Transform mission1 = missions.Find("missions_1");
		mission1.GetComponent<MissionConfig>().Award = 5;
		Object.Instantiate(mission1.gameObject, missions).name = "missions_2";
		UIMissionItem[] items = new UIMissionItem[3];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = MissionItem(canvas.PanelMissions.MissionBlockGrids);
		}
		Stars(canvas.PanelMissionComplete.MissionScoreStarCtrl);
		// like the other level-complete panels, this one stops the finished battle behind it
		canvas.PanelMissionComplete.UseTimeStop = true;

		canvas.PanelMain.OpenMissionPanel();
		Engine.Frame();
		Assert.True(items[0].Btn.interactable);
		Assert.False(items[1].Btn.interactable);

		items[0].StartTheMission();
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
		ClearMission();

		canvas.EnterMissionPanel();
		Engine.Frame();
		Assert.Equal(new[] { 2, 3, 0 }, items.Select(i => StarsOn(i.Scores)).ToArray());
		Assert.True(items[2].Btn.interactable);
		Assert.Equal(14, GameGlobalData.StarAmount);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}
}
