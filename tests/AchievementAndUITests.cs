// Achievements and the in-play UI helpers on the stand-in engine: an achievement got during a
// run on the start's scene and listed by the menu's panel (a quit run's unsaved counts left out),
// the tutorial masks of a tutorial wave, a hit, a star gain and a skill switch.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementAndUITests : GameTest
{
	readonly GamePlayCtrl _gpc;
	readonly UICanvas _canvas;

	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static T Panel<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = Child(parent, name, false);
		T panel = go.AddComponent<T>();
		Engine.Fill(go);
		return panel;
	}

	/// <summary>
	/// An Arcade run at Normal level 4: GamePlayCtrl, a player with 3 HP and the parts a hit and
	/// the skill slots use (never woken), and the canvas with the game-play and choose-item panels.
	/// </summary>
	public AchievementAndUITests()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		_gpc = new GameObject("GamePlayCtrl").AddComponent<GamePlayCtrl>();
		_gpc.GamePlay = new GameObject("GamePlay");
		_gpc.GamePlayMode = GameDef.EGamePlayMode.Arcade;
		_gpc.ArcadeLevelMode = _gpc.GamePlay.AddComponent<ArcadeLevelModeCtrl>();
		_gpc.ArcadeLevelMode.Difficulty = ArcadeLevelModeCtrl.EDifficulty.Normal;
		_gpc.ArcadeLevelMode.LevelNumber = 4;
		_gpc.EnemyParent = Child(_gpc.GamePlay, "EnemyParent").AddComponent<EnemyRuntimeParent>();
		_gpc.SoundEffectOM = Child(_gpc.GamePlay, "SoundEffectOM").AddComponent<SoundEffectObjMgr>();
		_gpc.BulletRuntimeParent = Child(_gpc.GamePlay, "BulletRuntimeParent").transform;
		GameObject player = Child(_gpc.GamePlay, "Player", false);
		GuardPlayer p = _gpc.Player = player.AddComponent<GuardPlayer>();
		p.MaxHP = 3;
		p.CurrentHP = 3;
		p.AbilityPacakge = new GuardPlayerAbilityPackage();
		p.AbilityPacakge.MoneyLv1 = player.AddComponent<AbilityMoneyLv1>();
		p.AbilityPacakge.MoneyLv2 = player.AddComponent<AbilityMoneyLv2>();
		p.AbilityPacakge.TriBladeLv1 = player.AddComponent<AbilityTriBladeLv1>();
		p.AbilityPacakge.AutoProtectLv1 = player.AddComponent<AbilityAutoProtectLv1>();
		p.AbilityPacakge.AutoProtectLv2 = player.AddComponent<AbilityAutoProtectLv2>();
		p.AbilityPacakge.SkillCDLv1 = player.AddComponent<AbilitySkillCDLv1>();
		p.AbilityPacakge.SkillCDLv2 = player.AddComponent<AbilitySkillCDLv2>();
		p.SkillPackage = new GuardPlayerSkillPackage();
		p.SkillPackage.GodMode = player.AddComponent<SkillGodMode>();
		p.SkillPackage.SelfProtect = player.AddComponent<SkillSelfProtect>();
		p.SkillPackage.SelfProtect.ShieldGO = Child(player, "Shield", false);
		p.SkillPackage.FlashLight = player.AddComponent<SkillFlashLight>();
		p.SkillPackage.CircularSaw = player.AddComponent<SkillCircularSaw>();
		_gpc.RuntimeStat = new GamePlayRuntimeStat();
		_gpc.RuntimeAchMgr = new GameRuntimeAchMgr();
		RunBeingPlayed();

		_canvas = new GameObject("UICanvas").AddComponent<UICanvas>();
		_canvas.LoadingPanel = Child(_canvas.gameObject, "LoadingPanel", false).AddComponent<UIPanel>();
		_canvas.PanelGamePlay = Panel<UIPanelGamePlay>(_canvas.gameObject, "PanelGamePlay");
		_canvas.PanelGamePlay.MoneyStarDisp.Template.gameObject.SetActive(false);
		GameObject chooseItem = Child(_canvas.gameObject, "PanelChooseItem", false);
		_canvas.PanelChooseItem = chooseItem.AddComponent<UIPanelChooseItem>();
		_canvas.PanelChooseItem.PanelChooseItemSkillSwitch = Panel<UIPanelChooseItemSkillSwitch>(_canvas.gameObject, "PanelChooseItemSkillSwitch");
		Engine.Fill(chooseItem);
	}

	Enemy NewEnemy(int money)
	{
		GameObject body = Child(_gpc.EnemyParent.gameObject, "Enemy001");
		body.AddComponent<SpriteRenderer>();
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<NoMovement>();
		Enemy enemy = body.AddComponent<Enemy>();
		enemy.Money = money;
		return enemy;
	}

	[Fact]
	public void TutorialWaveOpensItsMasksOnTimeAndCloseAllClosesThem()
	{
		GameObject ctrl = Child(_canvas.gameObject, "TutorialCtrl");
		_canvas.TutorialCtrl = ctrl.AddComponent<UITutorialCtrl>();
		TutorialMask move = Panel<TutorialMask>(ctrl, "Move");
		move.UseTimeStop = true;
		TutorialMask fire = Panel<TutorialMask>(ctrl, "Fire");
		TutorialMask injured = Panel<TutorialMask>(ctrl, "OnInjured");
		NewEnemy(0);
		TutorialWaveCtrl wave = Child(_gpc.GamePlay, "Wave").AddComponent<TutorialWaveCtrl>();
		wave.Steps = new WaveStep[0];
		wave.TConfList = new[]
		{
			new TutorialWaveCtrl.TutorialConf { TutorialName = "Move" },
			new TutorialWaveCtrl.TutorialConf { TutorialName = "Fire", TutorialDelay = 2f },
		};

		wave.StartWave();
		Assert.True(move.gameObject.activeSelf);
		Assert.False(fire.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Engine.Run(1.9f);
		Assert.False(fire.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.True(fire.gameObject.activeSelf);

		move.ClosePanel();
		fire.ClosePanel();
		_gpc.Player.CurrentHP = 2;
		Engine.Run(0.1f);
		Assert.True(injured.gameObject.activeSelf);

		_canvas.TutorialCtrl.CloseAll();
		Assert.False(injured.gameObject.activeSelf);
	}

	[Fact]
	public void HitFlashesTheDamageOverlayAndLowersTheHPPips()
	{
		TwoStateItemCtrl pips = _canvas.PanelGamePlay.HPArea.HPItemsCtrl;
		for (int i = 0; i < 3; i++)
		{
			GameObject pip = Child(pips.gameObject, "HP" + i);
			pip.AddComponent<TwoStateItem>();
			Engine.Fill(pip);
		}
		_canvas.PanelGamePlay.OpenPanel();
		_canvas.PanelGamePlay.RefreshHPAsGameStart();
		UIOnDamageEffect overlay = _canvas.PanelGamePlay.OnDamageEffect;
		overlay.gameObject.SetActive(false);

		_gpc.Player.OnHit((Enemy)null);
		Assert.Equal(new[] { TwoStateItem.EState.On, TwoStateItem.EState.On, TwoStateItem.EState.Off }, pips.Items.Select(i => i.State));
		Assert.True(pips.Items[2].OffGO.activeSelf);
		Assert.False(pips.Items[2].OnGO.activeSelf);
		Assert.True(overlay.gameObject.activeSelf);
		Engine.Run(0.3f);
		Assert.Equal(0.5f, overlay.Img.color.a, 2);
		Engine.Run(1.1f);
		Assert.False(overlay.gameObject.activeSelf);
	}

	[Fact]
	public void StarGainShowsAFloatingRowThatRemovesItself()
	{
		_canvas.PanelGamePlay.OpenPanel();
		UIMoneyStarDisp disp = _canvas.PanelGamePlay.MoneyStarDisp;

		_gpc.AddMoneyStar(50);
		UIMoneyStarDispRow row = disp.GetComponentsInChildren<UIMoneyStarDispRow>().Single();
		Assert.Equal("+50", row.TxtAmount.text);
		Assert.Equal("50", disp.TxtAmount.text);
		float startY = row.transform.localPosition.y;
		Engine.Run(0.5f);
		Assert.True(row.transform.localPosition.y > startY);
		Engine.Run(0.6f);
		Assert.True(row == null);
	}

	[Fact]
	public void ThirdSkillWithBothSlotsFullReplacesTheChosenOne()
	{
		GameObject itemPrefab = Engine.NewPrefab("UIItem");
		itemPrefab.AddComponent<Button>();
		itemPrefab.AddComponent<UIItem>();
		Engine.Fill(itemPrefab);
		Engine.RegisterResource("Prefabs/UI/UIItem", itemPrefab);
		GuardPlayerSkillPackage skills = _gpc.Player.SkillPackage;
		SkillItem flashLight = new SIFlashLight();
		SkillItem saw = new SICircularSaw();
		flashLight.RunEffect();
		saw.RunEffect();
		UIItem offered = Child(_canvas.PanelChooseItem.gameObject, "Offered").AddComponent<UIItem>();
		offered.theItem = new SIGodMode();
		_canvas.PanelChooseItem.TabCtrl.CurrentSelected = offered;
		UIPanelChooseItemSkillSwitch switchPanel = _canvas.PanelChooseItem.PanelChooseItemSkillSwitch;

		_canvas.PanelChooseItem.ConfirmUseCurrentItem();
		Engine.Frame();
		Assert.True(switchPanel.gameObject.activeSelf);
		Assert.Same(offered.theItem, switchPanel.NewItem.theItem);
		UIItem[] heads = switchPanel.TabCtrl.TabHeads.Cast<UIItem>().ToArray();
		Assert.Equal(new Item[] { flashLight, saw }, heads.Select(h => h.theItem));

		heads[1].ButtProp.onClick.Invoke();
		Assert.Same(flashLight, skills.Slot0Item);
		Assert.Same(offered.theItem, skills.Slot1Item);
		Assert.Same(skills.GodMode, skills.Slot1);
		Assert.False(switchPanel.gameObject.activeSelf);
	}
}

public class AchievementSceneTests : GameTest
{
	[Fact]
	public void GoalReachedInARunShowsItsTipOnceAndTheMenuPanelListsIt()
	{
		GameScenes.Boot();
		Assert.True(Engine.RunUntil(() => Engine.CurrentScene == 1 && GameMainCtrl.Instance.MainState == GameMainCtrl.EMainState.MainMenu, 10f));
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		GameStatistic.SaveAddition(GameStatistic.EItem.LevelPassCnt, 49);
		GameStatistic.SaveAddition(GameStatistic.EItem.DeadCnt, 3);
		UICanvas ui = UICanvas.Instance;
		Program.UseFloatingStick();
		Program.StartArcade();
		Program.ClearWave();

		UIAchGotTipItem tip = Assert.Single(ui.AchGotTipCtrl.CloneToPut.GetComponentsInChildren<UIAchGotTipItem>());
		Assert.Equal("Veteran", tip.Name.text);
		Assert.Equal("Clear 50 levels in total.", tip.Desc.text);
		Engine.Run(7f);
		Assert.Equal(0, ui.AchGotTipCtrl.CloneToPut.childCount);

		ui.PanelGamePlay.OpenPausePanel();
		ui.PanelPause.Exit();
		ui.EnterMainPanel();
		ui.EnterAchievementPanel();
		Engine.Frame();
		Assert.Equal("1 / 29", ui.PanelAchievement.TotalProgressTxt.text);
		Assert.True(ui.PanelAchievement.AllNotGotAchListCtrl.gameObject.activeSelf);
		UIAchNotGotItem[] notGot = ui.PanelAchievement.AllNotGotAchListCtrl.CloneToPut.GetComponentsInChildren<UIAchNotGotItem>();
		Assert.DoesNotContain(notGot, n => n.AchItem.Id == "level_pass");
		Assert.Equal("3 / 10", notGot.Single(n => n.AchItem.Id == "dead").ProgressTxt.text);
		Assert.Equal("???", notGot.Single(n => n.AchItem.Id == "silver_bullet").Name1.text);
		ui.PanelAchievement.ShowHasGot();
		UIAchGotItem got = Assert.Single(ui.PanelAchievement.AllGotAchListCtrl.CloneToPut.GetComponentsInChildren<UIAchGotItem>());
		Assert.Equal("Veteran", got.Name1.text);
		Assert.Equal(Color.white, got.Icon.color);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterARunIsQuitTheMenuPanelShowsOnlyTheSavedCount()
	{
		GameScenes.Boot();
		Assert.True(Engine.RunUntil(() => Engine.CurrentScene == 1 && GameMainCtrl.Instance.MainState == GameMainCtrl.EMainState.MainMenu, 10f));
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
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
		Assert.Equal(3, GameStatistic.GetStatNumber(GameStatistic.EItem.KillNum));
		Assert.Empty(Engine.Errors);
	}
}
