using StandIn;
using UnityEngine;

/// <summary>
/// The host's part of the scenes: the roots that Unity would load for scene 0 (the splash) and
/// scene 1 (the menu and the game), and the GamePlay prefab that GamePlayCtrl instantiates. Every
/// serialized reference left empty here gets the engine stand-in's blank placeholder.
/// </summary>
public static class GameScenes
{
	public static void Install()
	{
		Engine.SceneBuilder = Build;
	}

	/// <summary>Starts the program as the player does: scene 0.</summary>
	public static void Boot()
	{
		Install();
		Engine.BuildScene(() => Build(0));
	}

	static void Build(int index)
	{
		if (index == 0)
		{
			new GameObject("GameLogoInitRun").AddComponent<GameLogoInitRun>();
			return;
		}
		var camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraFilterCtrl));
		camera.tag = "MainCamera";
		CameraFilterCtrl filters = camera.GetComponent<CameraFilterCtrl>();
		filters.FlashWhiteAsBossDead = camera.AddComponent<CameraFilterPack_Drawing_Manga_FlashWhite>();
		filters.HexagonAsShield = camera.AddComponent<CameraFilterPack_AAA_SuperHexagon>();
		filters.WaterEffAsAlcohol = camera.AddComponent<CameraFilterPack_Light_Water2>();

		var ads = new GameObject("ADUtil", typeof(UnityADWrap), typeof(VungleADWrap), typeof(ADUtil));
		new GameObject("GameBGMCtrl", typeof(GameBGMCtrl));
		var canvas = new GameObject("UICanvas", typeof(UICanvas));
		// the panels wait closed until a screen opens them
		Engine.Fill(canvas);
		foreach (UIPanel panel in canvas.GetComponentsInChildren<UIPanel>(true))
		{
			panel.gameObject.SetActive(false);
		}

		Engine.NotFilled.Add(typeof(GamePlayCtrl));
		var main = new GameObject("GamePlayCtrl", typeof(GamePlayCtrl), typeof(DevCtrl));
		GamePlayCtrl gpc = main.GetComponent<GamePlayCtrl>();
		gpc.Dev = main.GetComponent<DevCtrl>();
		gpc.Dev.DevMode = DevCtrl.EDevMode.NoDev;
		gpc.GamePlayPrefab = GamePlayPrefab();
		// AutoCreate's part: GameMainCtrl is made on first use once the scene has loaded
		new GameObject("GameMainCtrl", typeof(GameMainCtrl));
	}

	/// <summary>The GamePlay prefab: the three mode controllers on the root, the rest in children.</summary>
	public static GameObject GamePlayPrefab()
	{
		GameObject root = Engine.NewPrefab("GamePlay");
		root.AddComponent<ArcadeLevelModeCtrl>();
		root.AddComponent<MissionModeCtrl>();
		root.AddComponent<EndlessLevelModeCtrl>();
		Child<PlayerLightSector>(root);
		Child<PlayerCenterLight>(root);
		Child<GamePlayObjMgr>(root);
		Child<EnemyRuntimeParent>(root);
		Child<DeadBodyPool>(root);
		Child<FXCtrl>(root);
		Child<SoundEffectObjMgr>(root);
		Child<BGMMgr>(root);
		Child<GuardPlayer>(root);
		Child<AutoAimDetectArea>(root);
		new GameObject("BulletRuntimeParent").transform.SetParent(root.transform, false);
		Child<EnemyTypeList>(root);
		Child<WaveCategoryList>(root);
		Child<MissionWaveList>(root);
		Child<EndlessLevelConfs>(root);
		return root;
	}

	static T Child<T>(GameObject parent) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}
}
