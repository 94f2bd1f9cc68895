using System;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: the host's part that Unity would do. It builds scene 0, runs frames until the splash
/// has loaded scene 1 and the menu is up, then plays as a user would by invoking what the buttons
/// invoke: the floating stick switched on in the settings, the tutorial on a new save, an Arcade run
/// whose first wave the player clears, an item chosen, and back to the menu through the pause
/// screen. It prints what the game logs and ends with the stars and statistics saved.
/// </summary>
public static class Program
{
	public static int Main()
	{
		GameScenes.Boot();
		Engine.RunUntil(() => Engine.CurrentScene == 1, 10f);
		Engine.Run(1f);
		Say("main menu, state " + GameMainCtrl.Instance.MainState);
		UseFloatingStick();
		if (GameStatistic.GetStatNumber(GameStatistic.EItem.PassTutorialCnt) == 0)
		{
			PlayTutorial();
		}
		StartArcade();
		ClearWave();
		Say("wave cleared, level " + GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber);
		ChooseItem(UICanvas.Instance.PanelChooseItem.ShowGunItems);
		Engine.Run(1f);
		// pause, quit to the Arcade options, and their back button to the menu
		UICanvas.Instance.PanelGamePlay.OpenPausePanel();
		UICanvas.Instance.PanelPause.Exit();
		Engine.Run(1f);
		UICanvas.Instance.EnterMainPanel();
		Engine.Run(1f);
		PlayerPrefs.Save();
		Say("back in the " + GameMainCtrl.Instance.MainState + ", stars " + GameGlobalData.StarAmount);
		foreach (GameStatistic.EItem item in Enum.GetValues(typeof(GameStatistic.EItem)))
		{
			if (GameStatistic.GetStatNumber(item) > 0)
			{
				Say(item + " " + GameStatistic.GetStatNumber(item));
			}
		}
		Say(Engine.Errors.Count + " errors logged");
		return Engine.Errors.Count == 0 ? 0 : 1;
	}

	/// <summary>Settings: the floating stick, the one that turns the light where it is dragged.</summary>
	public static void UseFloatingStick()
	{
		UICanvas.Instance.EnterConfigPanel();
		Engine.Frame();
		UICanvas.Instance.PanelConfig.GetComponentInChildren<ToggleDynamicJoystick>().UIToggle.isOn = true;
		UICanvas.Instance.EnterMainPanel();
		Engine.Frame();
	}

	/// <summary>A new player: the guard button starts the tutorial, four one-wave levels with an
	/// item chosen after each of the first three, and the pass screen's button back to the menu.</summary>
	public static void PlayTutorial()
	{
		UICanvas.Instance.PanelMain.OpenSubModePanel();
		Action[] categories = { UICanvas.Instance.PanelChooseItem.ShowGunItems, UICanvas.Instance.PanelChooseItem.ShowSkillItems, UICanvas.Instance.PanelChooseItem.ShowAbilityItems };
		for (int level = 1; level <= 4; level++)
		{
			ClearWave();
			Say("tutorial level " + level + " cleared");
			if (level < 4)
			{
				ChooseItem(categories[level - 1]);
			}
		}
		Engine.Run(1f);
		UICanvas.Instance.EnterMainPanel();
		Engine.Run(1f);
	}

	/// <summary>The guard button, the Arcade mode, the first difficulty and character, Play.</summary>
	public static void StartArcade()
	{
		UICanvas.Instance.PanelMain.OpenSubModePanel();
		Engine.Frame();
		UICanvas.Instance.PanelGuardSubMode.ShowAsDefenseOptionSelect();
		Engine.Run(0.5f);
		UICanvas.Instance.PanelGuardSubMode.ArcadeModeCtrl.Play();
		Engine.RunUntil(() => UICanvas.Instance.PanelGamePlay.gameObject.activeInHierarchy && Time.timeScale > 0f, 10f);
		Say("Arcade run, level " + GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber);
	}

	/// <summary>Holds fire and keeps the stick dragged toward the nearest living enemy until the
	/// level's waves are over and the item choice opens.</summary>
	public static void ClearWave()
	{
		Engine.RunUntil(() => UICanvas.Instance.PanelGamePlay.gameObject.activeInHierarchy && Time.timeScale > 0f, 20f);
		Engine.Run(0.5f);
		var stick = UICanvas.Instance.PanelGamePlay.FloatJoysticks[0].GetComponent<AdvancedFloatingJoystick>();
		var center = new Vector2(200f, 200f);
		stick.OnPointerDown(new PointerEventData { position = center });
		PlayerInputCtrl.Fire();
		for (float t = 0f; t < 120f && !UICanvas.Instance.PanelChooseItem.gameObject.activeSelf && !UICanvas.Instance.PanelPass.gameObject.activeSelf; t += 1f / 60f)
		{
			Enemy target = null;
			foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>())
			{
				if (!enemy.HasDead() && (target == null || enemy.transform.position.magnitude < target.transform.position.magnitude))
				{
					target = enemy;
				}
			}
			if (target != null)
			{
				Vector3 p = target.transform.position.normalized * 50f;
				stick.OnDrag(new PointerEventData { position = center + new Vector2(p.x, p.y) });
			}
			Engine.Frame();
		}
		stick.OnPointerUp(new PointerEventData { position = center });
		PlayerInputCtrl.StopFire();
	}

	/// <summary>The item choice: a category button, then the first item tapped twice to take it.</summary>
	public static void ChooseItem(Action category)
	{
		UICanvas.Instance.TutorialCtrl.CloseAll();
		category();
		Engine.Frame();
		UITabHead head = Array.Find(UICanvas.Instance.PanelChooseItem.TabCtrl.TabHeads, h => h != null);
		head.ButtProp.onClick.Invoke();
		head.ButtProp.onClick.Invoke();
		Say("took " + ((UIItem)head).theItem.GetType().Name);
		Engine.Frame();
	}

	static void Say(string line)
	{
		Console.WriteLine("== " + line);
	}
}
