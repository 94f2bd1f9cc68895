using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh stand-in engine with its own empty save folder.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset();
		Engine.Echo = false;
		// the same draws on every run
		UnityEngine.Random.InitState(1);
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		PlayerPrefs.DeleteAll();
		JsonLocalization.SetUseLan("English");
	}

	/// <summary>Starts the program as the player does and waits for the main menu.</summary>
	protected static void BootToMenu()
	{
		GameScenes.Boot();
		Assert.True(Engine.RunUntil(() => Engine.CurrentScene == 1 && GameMainCtrl.Instance.MainState == GameMainCtrl.EMainState.MainMenu, 10f));
	}

	protected static void NoErrors()
	{
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	public void Dispose()
	{
		Engine.Reset();
	}
}
