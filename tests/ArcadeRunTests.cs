// An Arcade run on the scene that example/ builds, from the menu's Play to its results: the item
// choice between levels, the waves a level is filled with, the boss room and its boss wave, the last
// level's pass, death and the game over's choices; pause, resume and quitting to the menu.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using Xunit;

public class ArcadeRunTests : GameTest
{
	UICanvas _canvas;

	/// <summary>A player who passed the tutorial (and for Hard, Normal) starts a run from the menu
	/// with that difficulty and character; a later start level is the developer's, as DevCtrl sets it.</summary>
	void StartRun(ArcadeLevelModeCtrl.ECharactor charactor, int level = 1, ArcadeLevelModeCtrl.EDifficulty difficulty = ArcadeLevelModeCtrl.EDifficulty.Normal)
	{
		if (difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			new HardDiffiicultyLock().SetUnlocked();
		}
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		BootToMenu();
		_canvas = UICanvas.Instance;
		if (level > 1)
		{
			GamePlayCtrl.Instance.Dev.DevMode = DevCtrl.EDevMode.ArcadeModeDev;
			GamePlayCtrl.Instance.Dev.ArcadeStartLevel = level;
			GamePlayCtrl.Instance.Dev.Difficulty = difficulty;
		}
		_canvas.EnterGuardSubModePanel(true);
		Engine.Run(0.5f);
		UIArcadeModeOptionCtrl options = _canvas.PanelGuardSubMode.ArcadeModeCtrl;
		if (difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			options.DifficultFocus.FocusNext();
		}
		while (options.CharactorFocus.GetCurrentFocus().GetComponent<UICharactorOption>().Charactor != charactor)
		{
			options.CharactorFocus.FocusNext();
		}
		options.Play();
		Assert.True(Engine.RunUntil(() => _canvas.PanelGamePlay.gameObject.activeInHierarchy, 10f));
		Engine.Frame();
	}

	static void KillAll()
	{
		foreach (Enemy enemy in GamePlayCtrl.Instance.EnemyParent.GetComponentsInChildren<Enemy>())
		{
			if (!enemy.HasDead())
			{
				enemy.OnDead(null);
			}
		}
	}

	/// <summary>Plays the level until the game hands on: the enemies fall as they come, except
	/// that with hurt they walk in until one has touched the guard.</summary>
	void PlayLevel(bool hurt)
	{
		GuardPlayer player = GamePlayCtrl.Instance.Player;
		Assert.True(Engine.RunUntil(() =>
		{
			if (_canvas.PanelChooseItem.gameObject.activeSelf || _canvas.PanelPass.gameObject.activeSelf)
			{
				return true;
			}
			if (!hurt || player.CurrentHP < player.MaxHP)
			{
				KillAll();
			}
			return false;
		}, 150f));
	}

	/// <summary>A category button; what it offers.</summary>
	Item[] Offer(Action category)
	{
		category();
		Engine.Frame();
		return _canvas.PanelChooseItem.TabCtrl.TabHeads.Where(h => h != null).Select(h => ((UIItem)h).theItem).ToArray();
	}

	/// <summary>Taps the offered item of type T twice to take it.</summary>
	T Take<T>() where T : Item
	{
		UITabHead head = Array.Find(_canvas.PanelChooseItem.TabCtrl.TabHeads, h => h != null && ((UIItem)h).theItem is T);
		head.ButtProp.onClick.Invoke();
		head.ButtProp.onClick.Invoke();
		Engine.Frame();
		return (T)((UIItem)head).theItem;
	}

	/// <summary>Plays until the guard dies: the first enemy is shot, the next walks in.</summary>
	void Die()
	{
		Assert.True(Engine.RunUntil(() =>
		{
			if (GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime == 0)
			{
				KillAll();
			}
			return _canvas.PanelGameOver.gameObject.activeSelf;
		}, 150f));
		Engine.Frame();
	}

	[Fact]
	public void BetweenLevelsTheChoiceLeadsIntoTheBossRoomTheItemTakesEffectAndARestoreIsSpent()
	{
		// the Hunk: five lives, one restore
		StartRun(ArcadeLevelModeCtrl.ECharactor.Hunk, 7);
		ArcadeLevelModeCtrl arcade = GamePlayCtrl.Instance.ArcadeLevelMode;
		GuardPlayer player = GamePlayCtrl.Instance.Player;
		UIPanelChooseItem choose = _canvas.PanelChooseItem;
		PlayLevel(true);

		// before the first boss level only the boss room (and the huge wave) is offered; the room
		// heals and opens the three categories, each offering its kind
		Assert.Equal(7, arcade.LevelNumber);
		Assert.True(choose.BtnBoss.activeSelf);
		Assert.False(choose.BtnGuns.activeSelf);
		choose.EnterBossRoom();
		Assert.Equal(player.MaxHP, player.CurrentHP);
		Assert.True(choose.BtnGuns.activeSelf && choose.BtnSkills.activeSelf && choose.BtnAbilities.activeSelf);
		Assert.All(Offer(choose.ShowGunItems), item => Assert.IsAssignableFrom<WeaponItem>(item));
		Assert.All(Offer(choose.ShowSkillItems), item => Assert.IsAssignableFrom<SkillItem>(item));
		Assert.Equal(2, Offer(choose.ShowAbilityItems).OfType<AbilityItem>().Count());
		Assert.True(Take<AbilityItem>().GetAbility().IsUsing());
		Assert.False(choose.gameObject.activeSelf);

		// the boss level: with a gun slot free the Lizard's wave, cloned from the boss waves
		Assert.Equal(arcade.Boss1Level, arcade.CurrentLevelCtrl.Level);
		Assert.Equal("Boss_Lizard", arcade.CurrentLevelCtrl.Waves.Single().name);
		PlayLevel(true);
		Assert.True(choose.BtnRestoreHP.activeSelf);
		Assert.True(choose.BtnRestoreHP.GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.EndsWith("(1/1)", choose.RestoreHPTxt.text);
		choose.RestorePlayerHP();
		Assert.Equal(player.MaxHP, player.CurrentHP);
		Assert.False(arcade.CanUseRestoreHP());
		Assert.Equal(9, arcade.LevelNumber);
		Assert.Equal(2, GameStatistic.GetStatNumber(GameStatistic.EItem.LevelPassCnt));
		NoErrors();
	}

	[Theory]
	[InlineData(ArcadeLevelModeCtrl.EDifficulty.Normal, 13, "Boss_Punk", GameStatistic.EItem.PassNormalCnt)]
	[InlineData(ArcadeLevelModeCtrl.EDifficulty.Hard, 19, "Boss_Chaos", GameStatistic.EItem.PassHardCnt)]
	public void TheLastLevelIsABossLevelThatOpensThePass(ArcadeLevelModeCtrl.EDifficulty difficulty, int last, string boss, GameStatistic.EItem pass)
	{
		StartRun(ArcadeLevelModeCtrl.ECharactor.Soldier, last - 1, difficulty);
		ArcadeLevelModeCtrl arcade = GamePlayCtrl.Instance.ArcadeLevelMode;
		Assert.Equal(difficulty, arcade.Difficulty);
		PlayLevel(false);
		_canvas.PanelChooseItem.EnterBossRoom();
		Offer(_canvas.PanelChooseItem.ShowGunItems);
		WeaponItem gun = Take<WeaponItem>();
		Assert.Equal(gun.GetType(), GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType());
		Assert.Equal(last, arcade.CurrentLevelCtrl.Level);
		Assert.Equal(boss, arcade.CurrentLevelCtrl.Waves.Single().name);

		// the end story shows over the pass; clearing Normal unlocks Hard
		PlayLevel(false);
		Assert.True(_canvas.PanelPass.gameObject.activeSelf);
		Assert.True(_canvas.PanelStory.gameObject.activeSelf);
		Assert.Equal(1, GameStatistic.GetStatNumber(pass));
		Assert.True(new HardDiffiicultyLock().HasUnlocked());
		if (difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
		{
			Assert.Equal("Hard difficulty unlocked!", _canvas.UnlockTips.TxtTip.text);
		}
		Assert.True(arcade.StarGotInRuntime > 0);
		Assert.Equal(arcade.StarGotInRuntime, GameGlobalData.StarAmount);
		NoErrors();
	}

	[Fact]
	public void AHardRunsChoicesOfferWhatThePlayerMayTakeAndItsTwoWaveLevelIsFilledFromItsPickAsSet()
	{
		// a player who switched off four of the five free skills in the research list
		foreach (SkillItem off in new SkillItem[] { new SICircularSaw(), new SIElectricFence(), new SIFlashLight(), new SIWebGun() })
		{
			off.SetEnabled(false);
		}
		StartRun(ArcadeLevelModeCtrl.ECharactor.Soldier, 10, ArcadeLevelModeCtrl.EDifficulty.Hard);
		ArcadeLevelModeCtrl arcade = GamePlayCtrl.Instance.ArcadeLevelMode;
		GuardPlayer player = GamePlayCtrl.Instance.Player;
		UIPanelChooseItem choose = _canvas.PanelChooseItem;

		// level 10 passed unhurt on Hard is no Normal no-injury pass; the one skill left is offered
		PlayLevel(false);
		Assert.Equal(0, GameStatistic.GetStatNumber(GameStatistic.EItem.NLvNoIj10PassCnt));
		Assert.IsType<SIFastShooting>(Assert.Single(Offer(choose.ShowSkillItems)));
		Offer(choose.ShowGunItems);
		Take<WeaponItem>();

		// two guns that fire together, as their prefabs give them a fire type: the gun fire ability,
		// still locked, is not offered
		PlayLevel(false);
		player.GunPackage.Slot0.GunFireType = Gun.EGunFireType.Fast;
		player.GunPackage.Slot1.GunFireType = Gun.EGunFireType.Mid;
		Assert.DoesNotContain(Offer(choose.ShowAbilityItems), item => item is AIGunFireLv1);

		// level 12 has two waves from one pick, here one of difficulty 90: its last wave keeps about
		// a quarter of its length free (0.66 at difficulty 1 down to 0.22 at 100), and the pick's
		// assumed damage stays as set
		ArcadeLevelPickConf pick = GamePlayCtrl.Instance.WaveCategory.GetPickConf(12);
		pick.Difficulty = 90;
		Engine.Logs.Clear();
		Take<AbilityItem>();
		Assert.Equal(12, arcade.CurrentLevelCtrl.Level);
		Assert.Equal(2, arcade.CurrentLevelCtrl.Waves.Length);
		Assert.Equal(50f, pick.GuessDPS);
		Match wave = Engine.Logs.Select(l => Regex.Match(l, @"Wave Duration : ([\d.]+), currentDifficulty:90, freeTimeDuration:([\d.]+)")).Single(m => m.Success);
		Assert.Equal(0.264f, float.Parse(wave.Groups[2].Value) / float.Parse(wave.Groups[1].Value), 3);
		NoErrors();
	}

	[Fact]
	public void TheHackersFirstAbilityOfferHoldsNoneHeAlreadyUses()
	{
		// the Hacker starts with the three abilities that the first level's rewards would offer
		GameGlobalData.AddStars(800);
		StartRun(ArcadeLevelModeCtrl.ECharactor.Hacker);
		PlayLevel(false);
		Item[] offer = Offer(_canvas.PanelChooseItem.ShowAbilityItems);
		Assert.Equal(2, offer.Length);
		Assert.All(offer, item => Assert.False(((AbilityItem)item).GetAbility().IsUsing()));
		NoErrors();
	}

	[Fact]
	public void DyingOpensTheGameOverWithItsTipWhoseRestartAndHomeDoWhatTheySay()
	{
		// the Passerby on Hard: one life, and a star for his price
		GameGlobalData.AddStars(1);
		StartRun(ArcadeLevelModeCtrl.ECharactor.Passerby, 1, ArcadeLevelModeCtrl.EDifficulty.Hard);
		Assert.Equal(ArcadeLevelModeCtrl.EDifficulty.Hard, GamePlayCtrl.Instance.ArcadeLevelMode.Difficulty);
		Assert.Equal(0, GameGlobalData.StarAmount);
		UIPanelGameOver over = _canvas.PanelGameOver;
		Die();
		Assert.Equal(JsonLocalization.GetLanText("death_tip_are_you_serious"), over.DeathTips.text);
		Assert.Equal(JsonLocalization.GetLanText("word_level") + " 1", over.DieAtTxt.text);
		Assert.Equal(JsonLocalization.GetLanText("death_tip_this_level_times", "1"), over.DiedTimesTxt.text);
		Assert.Equal(1, GameStatistic.GetStatNumber(GameStatistic.EItem.LevelDeathHLv1));
		// the run's star is credited once, when the run is put away
		Assert.Equal("+1", over.MoneyAdd.text);
		Assert.Equal(1, GameGlobalData.StarAmount);

		// restart: the Passerby's price again, a new run at level 1
		GameObject run = GamePlayCtrl.Instance.GamePlay;
		GamePlayCtrl.Instance.RestartGame();
		Assert.True(Engine.RunUntil(() => _canvas.PanelGamePlay.gameObject.activeInHierarchy, 10f));
		Assert.NotSame(run, GamePlayCtrl.Instance.GamePlay);
		Assert.False(over.gameObject.activeSelf);
		Assert.Equal(0, GameGlobalData.StarAmount);
		Assert.Equal(1, GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber);

		// home: back to the Arcade options and the menu, with this run's star
		Die();
		over.AdsAdaptExit();
		Assert.True(_canvas.PanelGuardSubMode.gameObject.activeSelf);
		Assert.Equal(GameMainCtrl.EMainState.MainMenu, GameMainCtrl.Instance.MainState);
		_canvas.EnterMainPanel();
		Engine.Run(1f);
		Assert.True(_canvas.PanelMain.gameObject.activeSelf);
		Assert.Equal(1, GameGlobalData.StarAmount);
		Assert.Equal(2, GameStatistic.GetStatNumber(GameStatistic.EItem.DeadCnt));
		NoErrors();
	}

	[Fact]
	public void PauseStopsTimeResumeRestartsItAndExitQuitsToTheMenu()
	{
		StartRun(ArcadeLevelModeCtrl.ECharactor.Soldier);
		Assert.True(Engine.RunUntil(() => GamePlayCtrl.Instance.EnemyParent.GetComponentInChildren<Enemy>() != null, 60f));
		Engine.Run(0.5f);
		Transform enemy = GamePlayCtrl.Instance.EnemyParent.GetComponentInChildren<Enemy>().transform;
		// an enemy in the light is one that the auto aim may take
		Assert.Same(enemy, GamePlayCtrl.Instance.AutoAimArea.GetAutoAimTarget());

		_canvas.PanelGamePlay.OpenPausePanel();
		Vector3 at = enemy.position;
		Engine.Run(1f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(at, enemy.position);
		Assert.False(GamePlayCtrl.Instance.PlayCtrlAble);
		_canvas.PanelPause.ClosePanel();
		Engine.Run(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(at, enemy.position);
		Assert.True(GamePlayCtrl.Instance.PlayCtrlAble);

		// a restart from the pause screen, and the exit to the Arcade options and the menu
		_canvas.PanelGamePlay.OpenPausePanel();
		GamePlayCtrl.Instance.RestartGame();
		Assert.True(Engine.RunUntil(() => _canvas.PanelGamePlay.gameObject.activeInHierarchy && Time.timeScale == 1f, 10f));
		Engine.Run(1f);
		_canvas.PanelGamePlay.OpenPausePanel();
		_canvas.PanelPause.Exit();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(_canvas.PanelGuardSubMode.gameObject.activeSelf);
		Assert.False(_canvas.PanelPause.gameObject.activeSelf);
		Engine.Run(1f);
		Assert.True(GamePlayCtrl.Instance.GamePlay == null);
		_canvas.EnterMainPanel();
		Assert.Equal(GameMainCtrl.EMainState.MainMenu, GameMainCtrl.Instance.MainState);
		NoErrors();
	}
}
