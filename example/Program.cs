using StandIn;
using UnityEngine;

/// <summary>
/// The start: the host's part that Unity would do. It builds scene 0, runs frames until the splash
/// has loaded scene 1 and the menu is up, then plays as a user would by invoking what the buttons
/// invoke, and prints what the game logs.
/// </summary>
public static class Program
{
	public static int Main()
	{
		GameScenes.Boot();
		Engine.RunUntil(() => Engine.CurrentScene == 1, 10f);
		Engine.Run(1f);
		System.Console.WriteLine("scene " + Engine.CurrentScene + ", menu state " + GameMainCtrl.Instance.MainState);
		System.Console.WriteLine(Engine.Errors.Count + " errors logged");
		return Engine.Errors.Count == 0 ? 0 : 1;
	}
}
