using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: the roots that Unity would load for scene 0 (the splash) and
/// scene 1 (the menu and the game), and the GamePlay prefab that GamePlayCtrl instantiates. Every
/// serialized reference left empty here gets the engine stand-in's blank placeholder.
/// </summary>
public static partial class GameScenes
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
		UICanvas ui = canvas.GetComponent<UICanvas>();
		// the floating stick of the play screen, the masks that the tutorial asks for by name, and
		// the prefab of an item to choose
		ui.PanelGamePlay = Child<UIPanelGamePlay>(canvas);
		ui.PanelGamePlay.FloatJoysticks = new[] { Child<AdvancedFloatingJoystick>(ui.PanelGamePlay.gameObject).gameObject };
		ui.PanelGamePlay.FixedJoysticks = new GameObject[0];
		// the two skill buttons, one for each slot, that use the skill when tapped
		ui.PanelGamePlay.SkillBtns = new SkillButton[2];
		for (int slot = 0; slot < 2; slot++)
		{
			SkillButton skill = Child<SkillButton>(ui.PanelGamePlay.gameObject);
			skill.SkillSlotIdx = slot;
			skill.UIButton = skill.gameObject.AddComponent<Button>();
			skill.UIButton.onClick.AddListener(skill.UseSkill);
			ui.PanelGamePlay.SkillBtns[slot] = skill;
		}
		ui.TutorialCtrl = Child<UITutorialCtrl>(canvas);
		foreach (string mask in new[] { "ChooseGun", "ChooseSkill", "ChooseAbility", "OnInjured", "Mission2SelfProtection", "Mission2Led" })
		{
			Child<TutorialMask>(ui.TutorialCtrl.gameObject).name = mask;
		}
		GameObject uiItem = Engine.NewPrefab("UIItem");
		uiItem.AddComponent<UIItem>();
		Engine.RegisterResource("Prefabs/UI/UIItem", uiItem);
		// the panels wait closed until a screen opens them
		Engine.Fill(canvas);
		foreach (UIPanel panel in canvas.GetComponentsInChildren<UIPanel>(true))
		{
			panel.gameObject.SetActive(false);
		}
		// the pause screen stops time while it shows (its OnDisable sets an Endless run's speed back)
		ui.PanelPause.UseTimeStop = true;
		// the buttons that the code finds by their GameObject: the game over's videos for more
		// stars, the item choice's restore
		ui.PanelGameOver.BtnMultiAward.AddComponent<Button>();
		ui.PanelGameOver.BtnEndlessMultiAward.AddComponent<Button>();
		ui.PanelChooseItem.BtnRestoreHP.AddComponent<Button>();
		// what the scene's UI objects hold: the stick's size, the tip's rect, the icon's image
		ui.PanelGamePlay.FloatJoysticks[0].GetComponent<AdvancedFloatingJoystick>().background.sizeDelta = new Vector2(200f, 200f);
		ui.AchGotTipCtrl.Template.gameObject.AddComponent<RectTransform>();
		// the play screen's HP row, a pip for each point of the most HP a guard can have (three, the
		// Hunk's two, the three MaxHP levels), and its damage overlay that waits hidden until a hit
		Pips(ui.PanelGamePlay.HPArea.HPItemsCtrl, 8);
		ui.PanelGamePlay.OnDamageEffect.gameObject.SetActive(false);
		foreach (UIPanelAbilityList list in canvas.GetComponentsInChildren<UIPanelAbilityList>(true))
		{
			list.IconTemplate.AddComponent<Image>();
			list.IconTemplate.SetActive(false);
		}
		MenuScene(ui);

		Engine.NotFilled.Add(typeof(GamePlayCtrl));
		var main = new GameObject("GamePlayCtrl", typeof(GamePlayCtrl), typeof(DevCtrl));
		GamePlayCtrl gpc = main.GetComponent<GamePlayCtrl>();
		gpc.Dev = main.GetComponent<DevCtrl>();
		gpc.Dev.DevMode = DevCtrl.EDevMode.NoDev;
		gpc.GamePlayPrefab = GamePlayPrefab();
		EndlessScene(ui, gpc.GamePlayPrefab);
		// AutoCreate's part: GameMainCtrl is made on first use once the scene has loaded
		new GameObject("GameMainCtrl", typeof(GameMainCtrl));
	}

	/// <summary>The GamePlay prefab: the three mode controllers on the root, the rest in children,
	/// and the smallest data to play a level: one enemy, its tutorial, Arcade and mission
	/// setups, one bullet that every gun fires.</summary>
	public static GameObject GamePlayPrefab()
	{
		GameObject root = Engine.NewPrefab("GamePlay");
		ArcadeLevelModeCtrl arcade = root.AddComponent<ArcadeLevelModeCtrl>();
		MissionModeCtrl mission = root.AddComponent<MissionModeCtrl>();
		root.AddComponent<EndlessLevelModeCtrl>();
		PlayerLightSector sector = Child<PlayerLightSector>(root);
		sector.TheLight = sector.gameObject.AddComponent<DynamicLight2D.DynamicLight>();
		sector.TheLight.LightRadius = 8f;
		sector.ShootAtPoint = Node("ShootAtPoint", sector.transform, new Vector3(0f, 4f, 0f));
		sector.BackShootAtPoint = Node("BackShootAtPoint", sector.transform, new Vector3(0f, -4f, 0f));
		Child<PlayerCenterLight>(root);
		GamePlayObjMgr objMgr = Child<GamePlayObjMgr>(root);
		Child<EnemyRuntimeParent>(root);
		Child<DeadBodyPool>(root);
		Child<FXCtrl>(root);
		Child<SoundEffectObjMgr>(root);
		Child<BGMMgr>(root);
		GuardPlayer player = Child<GuardPlayer>(root);
		// the guard's body: a trigger that the enemies walking in touch
		player.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
		// the auto aim's trigger, as far as the light reaches
		CircleCollider2D aimArea = Child<AutoAimDetectArea>(root).gameObject.AddComponent<CircleCollider2D>();
		aimArea.isTrigger = true;
		aimArea.radius = sector.TheLight.LightRadius;
		Node("BulletRuntimeParent", root.transform, Vector3.zero);
		EnemyTypeList enemyList = Child<EnemyTypeList>(root);
		WaveCategoryList waves = Child<WaveCategoryList>(root);
		MissionWaveList missions = Child<MissionWaveList>(root);
		Child<EndlessLevelConfs>(root);

		// the pools: one bullet that every gun fires, the blood and the hit particle of a flesh enemy
		GamePlayObjPool bulletPool = Pool<Bullet>(objMgr, GamePlayObjMgr.BULLETS_POOLS_DIR, "Bullet");
		bulletPool.Template.AddComponent<Rigidbody2D>();
		bulletPool.Template.AddComponent<Movement>();
		bulletPool.Template.AddComponent<CircleCollider2D>().isTrigger = true;
		bulletPool.Template.GetComponent<CircleCollider2D>().radius = 0.1f;
		Pool<SimpleAnimFX>(objMgr, GamePlayObjMgr.FX_BLOOD_POOLS_DIR, "BloodStyle01");
		Pool<SimpleAnimFX>(objMgr, GamePlayObjMgr.FX_BLOOD_POOLS_DIR, "BloodStyle02");
		Pool<SimpleParticleItem>(objMgr, "ParticleOnHitPools", "BodyOnHit2");

		EnemyWrapBase enemy = Enemy();
		enemyList.EnemyTypes = new[] { new EnemyTypeList.EnemyRuntimeData { EnemyWrap = enemy } };
		Transform tutorial = Node("ArcadeTutorialLevels", waves.transform, Vector3.zero);
		for (int level = 1; level <= 4; level++)
		{
			Wave<TutorialWaveCtrl>(level + "_1", tutorial, enemy, 2);
		}
		waves.ComputerWaveCtrlTemplate = Wave<WaveCtrl>("ComputerWave", null, null, 0);
		waves.ComputerWaveCtrlTemplate.Steps[0].Spawner.AddComponent<EnemySpawnerComputerStyle01>();
		// for each difficulty a pick and a reward for each level before the last, which is a boss
		// level; a level after the boss room takes its wave from the boss waves, by boss name
		foreach (string suffix in new[] { "", "_Hard" })
		{
			Transform picks = Node("ArcadeLevelPickConf" + suffix, waves.transform, Vector3.zero);
			Transform rewards = Node("ArcadeLevelRewardConf" + suffix, waves.transform, Vector3.zero);
			for (int level = 1; level < (suffix == "" ? arcade.LastLevelNormal : arcade.LastLevelHard); level++)
			{
				PickConf(picks, "Level_" + level, enemy);
				RewardConf(rewards, "Level_" + level);
			}
		}
		Transform bosses = Node("BossWaves", waves.transform, Vector3.zero);
		foreach (string boss in new[] { "Lizard", "WolfKing", "Millipede", "Punk", "Chaos" })
		{
			Wave<WaveCtrl>("Boss_" + boss, bosses, enemy, 1);
		}
		// each mission: its loadout (the rifle), an award of five stars and one wave
		for (int number = 1; number <= MissionModeCtrl.MaxMissionNumber; number++)
		{
			Transform data = Node("missions_" + number, missions.transform, Vector3.zero);
			data.gameObject.AddComponent<MissionConfig>().Award = 5;
			Wave<WaveCtrl>("Wave_1", data, enemy, 2);
		}

		Engine.Fill(root);
		// what is set at run time stays empty in the prefab, what shows at run time waits hidden
		foreach (Gun gun in root.GetComponentsInChildren<Gun>(true))
		{
			gun.BulletName = "Bullet";
			Empty(ref gun.BulletRuntimeParent);
		}
		Empty(ref bulletPool.Template.GetComponent<Bullet>().SAnimator);
		foreach (SimpleAnimFX fx in root.GetComponentsInChildren<SimpleAnimFX>(true))
		{
			fx.SAnimator.AnimDefList = new[] { new Simple2DAnimation() };
		}
		foreach (CommSoundFXCtrl sound in root.GetComponentsInChildren<CommSoundFXCtrl>(true))
		{
			sound.Sounds = new[] { sound.gameObject.AddComponent<AudioSource>() };
			Engine.Fill(sound.gameObject);
		}
		foreach (WaveStep step in root.GetComponentsInChildren<WaveStep>(true))
		{
			EnemySpawnerStyle02 spawner = step.Spawner.GetComponent<EnemySpawnerStyle02>();
			if (spawner != null)
			{
				Empty(ref spawner.RelateOtherSpawnerStyle2);
			}
		}
		Empty(ref player.CurrGun);
		Empty(ref player.GunPackage.Slot0);
		Empty(ref player.GunPackage.Slot1);
		Empty(ref player.SkillPackage.Slot0);
		Empty(ref player.SkillPackage.Slot1);
		Empty(ref arcade.CurrentLevelCtrl);
		Empty(ref mission.CurrMission);
		return root;
	}

	/// <summary>The one enemy: a wrap that the spawner turns, the body six units out walking in.</summary>
	static EnemyWrapBase Enemy()
	{
		GameObject wrap = Engine.NewPrefab("Enemy001_wrap");
		EnemyWrapBase w = wrap.AddComponent<EnemyWrapBase>();
		var body = new GameObject("Enemy001", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Movement), typeof(LinarMovement), typeof(Enemy));
		body.transform.SetParent(wrap.transform, false);
		body.transform.localPosition = new Vector3(0f, 6f, 0f);
		body.GetComponent<Movement>().Direction = new Vector2(0f, -1f);
		body.GetComponent<Movement>().VelocityValue = 1f;
		body.GetComponent<LinarMovement>().Mov = body.GetComponent<Movement>();
		w.TheEnemy = body.GetComponent<Enemy>();
		Engine.Fill(wrap);
		Empty(ref w.EXOne);
		return w;
	}

	/// <summary>A wave of one step whose spawner brings amount enemies (none for a template that a
	/// level fills), kept hidden until a level clones it.</summary>
	static T Wave<T>(string name, Transform parent, EnemyWrapBase enemy, int amount) where T : WaveCtrl
	{
		GameObject go = parent == null ? Engine.NewPrefab(name) : Node(name, parent, Vector3.zero).gameObject;
		T wave = go.AddComponent<T>();
		WaveStep step = Child<WaveStep>(go);
		step.Spawner = Node("Spawner", step.transform, Vector3.zero).gameObject;
		wave.Steps = new[] { step };
		if (enemy != null)
		{
			EnemySpawnerStyle02 spawner = step.Spawner.AddComponent<EnemySpawnerStyle02>();
			spawner.Template = enemy.gameObject;
			spawner.TotalAmount = amount;
			spawner.SpwarnDuration = 2f;
		}
		go.SetActive(parent == null);
		return wave;
	}

	/// <summary>A pool under dir of the object manager, its template one object with T.</summary>
	static GamePlayObjPool Pool<T>(GamePlayObjMgr objMgr, string dir, string name) where T : Component
	{
		Transform parent = objMgr.transform.Find(dir) ?? Node(dir, objMgr.transform, Vector3.zero);
		GamePlayObjPool pool = Child<GamePlayObjPool>(parent.gameObject);
		pool.name = name + "Pool";
		pool.Template = Child<T>(pool.gameObject).gameObject;
		pool.Template.name = name;
		return pool;
	}

	static void PickConf(Transform parent, string name, EnemyWrapBase enemy)
	{
		ArcadeLevelPickConf conf = Child<ArcadeLevelPickConf>(parent.gameObject);
		conf.name = name;
		conf.EnemyPool = new[] { new ArcadeLevelPickConf.EnemyPickRow { EnemyWrap = enemy } };
		conf.GuessDPS = 50f;
	}

	/// <summary>Every item a level may offer: the guns (the code adds the drill gun itself), every
	/// skill, and the abilities by family (the code adds those that go with a held gun or skill, and
	/// the Engineer's lightning in place of the defense ball).</summary>
	static ArcadeLevelRewardConf RewardConf(Transform parent, string name)
	{
		ArcadeLevelRewardConf conf = Child<ArcadeLevelRewardConf>(parent.gameObject);
		conf.name = name;
		conf.Guns = Rewards("WIAssaultRifleGun", "WIMachineGun", "WISuperHeavyMachinegun", "WICrossbow", "WIShotGun", "WISniperGun",
			"WITriCrossbow", "WIBazukaGun", "WILandMine", "WIFlameGun", "WILaserGun", "WILaserMachineGun");
		conf.Skills = Rewards(SkillItemMgr.GetAllSkillItem().ConvertAll(s => s.GetType().Name).ToArray());
		conf.Abilities = Rewards("MaxHP", "Vision", "Critical", "DefenseBall", "CenterLight", "SkillCD", "WaveRestore", "Money",
			"Milk", "TrapMaster", "TriBlade", "AutoProtect");
		return conf;
	}

	/// <summary>A reference the scene leaves empty: its placeholder goes.</summary>
	static void Empty<T>(ref T field) where T : Component
	{
		Object.DestroyImmediate(field.gameObject);
		field = null;
	}

	static Transform Node(string name, Transform parent, Vector3 localPosition)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go.transform;
	}

	static T Child<T>(GameObject parent) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}
}
