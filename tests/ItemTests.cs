using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Upgrade and research panels, the reward pools, the Hard lock and the endless cards.</summary>
public class ItemTests : GameTest
{
	GamePlayCtrl _ctrl;
	UICanvas _ui;

	void BuildGame(GameDef.EGamePlayMode mode, string[] guns = null, string[] skills = null, string[] abilities = null)
	{
		Engine.BuildScene(() =>
		{
			_ctrl = new GameObject("GamePlayCtrl").AddComponent<GamePlayCtrl>();
			_ui = new GameObject("UICanvas").AddComponent<UICanvas>();
		});
		_ctrl.GamePlayMode = mode;
		_ctrl.RuntimeStat = new GamePlayRuntimeStat();
		_ctrl.RuntimeAchMgr = new GameRuntimeAchMgr();
		// what the scene leaves empty for the run to fill, and what its prefabs hold
		GuardPlayer player = _ctrl.Player;
		player.GunPackage.Slot0 = player.GunPackage.Slot1 = null;
		player.SkillPackage.Slot0 = player.SkillPackage.Slot1 = null;
		player.CurrGun = null;
		foreach (UIPanelAbilityList list in UnityEngine.Object.FindObjectsOfType<UIPanelAbilityList>())
		{
			list.IconTemplate.AddComponent<Image>();
		}
		foreach (CommSoundFXCtrl sound in UnityEngine.Object.FindObjectsOfType<CommSoundFXCtrl>())
		{
			sound.Sounds = new[] { sound.gameObject.AddComponent<AudioSource>() };
		}
		_ui.AchGotTipCtrl.Template.gameObject.AddComponent<RectTransform>();
		// the endless reward pools, as the level data would hold them
		var sub = new GameObject("ArcadeLevelRewardConf");
		sub.transform.SetParent(_ctrl.EndlessLevelConf.transform);
		var reg = new GameObject("Level_Reg");
		reg.transform.SetParent(sub.transform);
		var conf = reg.AddComponent<ArcadeLevelRewardConf>();
		conf.Guns = Pool(guns);
		conf.Skills = Pool(skills);
		conf.Abilities = Pool(abilities);
		// the rifle every run starts with, given before the player's first frame
		new WIRifleGun().RunEffect();
		Engine.Frame();
	}

	static ArcadeLevelRewardConf.ItemRewardConf[] Pool(string[] names)
	{
		names = names ?? new string[0];
		return Array.ConvertAll(names, n => new ArcadeLevelRewardConf.ItemRewardConf { ItemClassName = n, RandomWeight = 10 });
	}

	T AddUI<T>(Transform parent, Action<T> set) where T : MonoBehaviour
	{
		T ui = null;
		Engine.BuildScene(() =>
		{
			ui = new GameObject(typeof(T).Name).AddComponent<T>();
			ui.transform.SetParent(parent);
			set(ui);
		});
		Engine.Frame();
		return ui;
	}

	[Fact]
	public void UpgradePanelUpgradesForStarsUpToTheMaximumAndTheNextRunStartsUpgraded()
	{
		BuildGame(GameDef.EGamePlayMode.Arcade);
		GameGlobalData.StarAmount = 600;
		UIUpgradeItem up = AddUI<UIUpgradeItem>(_ui.PanelUpgrade.transform, u => u.ItemName = "AICriticalLv1");

		up.PurchaseUpgrade();
		up.PurchaseUpgrade();
		Assert.Equal(3, up.theItem.GetUpLevel());
		Assert.Equal(0, GameGlobalData.StarAmount);
		up.PurchaseUpgrade();
		Assert.Equal(3, up.theItem.GetUpLevel());
		Assert.False(up.UpgradeBtn.interactable);

		GameGlobalData.AddStars(5000);
		for (int i = 0; i < 3; i++)
		{
			up.PurchaseUpgrade();
		}
		Assert.Equal(5, up.theItem.GetUpLevel());
		Assert.Equal(5000 - 600 - 800, GameGlobalData.StarAmount);
		Assert.True(up.LevelMaxTip.activeSelf);
		Assert.False(up.UpgradeBtn.gameObject.activeSelf);

		_ctrl.DoItemUpgradeEffectOnStart();
		Assert.Equal(5 + 4, _ctrl.Player.AbilityPacakge.CriticalLv1.CriticalPercent);
	}

	[Fact]
	public void ResearchUnlocksForStarsThenThePoolOffersTheItemMarkedNewUntilPicked()
	{
		BuildGame(GameDef.EGamePlayMode.Endless, abilities: new[] { "Money" });
		EndlessLevelModeCtrl endless = _ctrl.EndlessLevelMode;
		GameGlobalData.StarAmount = 299;
		UIUnlockResearchItem res = AddUI<UIUnlockResearchItem>(_ui.PanelUnlock.transform, r => r.ItemName = "AIMoneyLv1");

		Assert.False(res.UnlockBtn.interactable);
		res.PurchaseUnlock();
		Assert.False(res.theItem.HasUnlocked());
		Assert.Null(endless.GetAbilityCategoryItems(1));

		GameGlobalData.AddStars(1);
		_ui.PanelUnlock.RefreshAfterPurchase();
		res.PurchaseUnlock();
		Assert.True(res.theItem.HasUnlocked());
		Assert.Equal(0, GameGlobalData.StarAmount);
		Assert.True(UpgradeAbleItem.IsNewUnlockedItem("AIMoneyLv1"));

		// switched off in the research panel, it leaves the pool
		res.EnableToggle.isOn = false;
		res.CheckToggleAndSetEnable();
		Assert.Null(endless.GetAbilityCategoryItems(1));
		res.EnableToggle.isOn = true;
		res.CheckToggleAndSetEnable();

		Item offered = endless.GetAbilityCategoryItems(1)[0];
		Assert.IsType<AIMoneyLv1>(offered);
		_ui.PanelEndlessLevelComplete.ConfirmUseSetItem(offered);
		Assert.True(_ctrl.Player.AbilityPacakge.MoneyLv1.IsUsing());
		Assert.False(UpgradeAbleItem.IsNewUnlockedItem("AIMoneyLv1"));
		Assert.IsType<AIMoneyLv2>(endless.GetAbilityCategoryItems(1)[0]);
	}

	[Fact]
	public void AWeaponPickedAsARewardIsEquippedAndAimed()
	{
		BuildGame(GameDef.EGamePlayMode.Endless, guns: new[] { "WIShotGun", "WISniperGun" });
		GuardPlayerGunPackage guns = _ctrl.Player.GunPackage;

		Item[] offered = _ctrl.EndlessLevelMode.GetGunCategoryItems(2);
		Item shot = Array.Find(offered, i => i is WIShotGun);
		_ui.PanelEndlessLevelComplete.ConfirmUseSetItem(shot);

		Assert.Same(guns.Rifle, guns.Slot0);
		Assert.Same(shot, guns.Slot1Item);
		Assert.Same(guns.ShotGun, _ctrl.Player.CurrGun);
		Assert.Same(_ctrl.LightSector.ShootAtPoint, _ctrl.Player.CurrGun.ShootTarget);
	}

	[Fact]
	public void HardUnlocksOnTheFirstNormalClear()
	{
		BuildGame(GameDef.EGamePlayMode.Arcade);
		UILockArea hardOption = AddUI<UILockArea>(_ui.transform, l => l.LockName = "HardDiffiicultyLock");
		Assert.False(hardOption.HasUnlocked());
		Assert.Equal("Clear Normal to unlock", hardOption.TxtUnlockTip.text);

		ArcadeLevelModeCtrl arcade = _ctrl.ArcadeLevelMode;
		arcade.SetDifficulty(ArcadeLevelModeCtrl.EDifficulty.Normal);
		arcade.LevelNumber = arcade.LastLevelNormal;
		arcade.CurrentLevelFinishDo();

		Assert.True(hardOption.HasUnlocked());
		Assert.Equal("Hard difficulty unlocked!", _ui.UnlockTips.TxtTip.text);
		Assert.Equal(1, PlayerPrefs.GetInt("LAST_DIFFICULT"));
	}

	[Fact]
	public void EachCardDrawnInAnEndlessRunChangesTheRun()
	{
		BuildGame(GameDef.EGamePlayMode.Endless, guns: new[] { "WIShotGun" }, skills: new[] { "SIFlashLight", "SICircularSaw" }, abilities: new[] { "Critical" });
		EndlessLevelModeCtrl endless = _ctrl.EndlessLevelMode;
		EndlessRuntimeExtra extra = endless.RuntimeExtra;
		GuardPlayer player = _ctrl.Player;
		CardsCtrl cards = _ui.PanelEndlessLevelComplete.CardCtrl;
		player.CurrentHP = 1;
		endless.LevelNumber = 5;

		Draw<CIAbility>(cards);
		Assert.True(player.AbilityPacakge.CriticalLv1.IsUsing());
		int score = endless.ScoreGotInRuntime;
		Draw<CIAddScore>(cards);
		Assert.True(endless.ScoreGotInRuntime >= score + 100);
		Draw<CIAttUp>(cards);
		Assert.Equal(0.1f, player.GunPackage.GetAttUpPercent());
		Draw<CIDoubleNoDMGScore>(cards);
		Assert.Equal(2, endless.NextNoDMGMulti);
		Draw<CIEXScoreRate>(cards);
		Assert.True(endless.EXScoreRate >= 10);
		Draw<CIGunLvPlus>(cards);
		Assert.Equal(1, player.GunPackage.Rifle.UpgradeLevel);
		Draw<CIRegenHP>(cards);
		Assert.Equal(2, player.CurrentHP);
		Draw<CIPowerUpTemp>(cards);
		Assert.True(extra.PowerUp);
		Draw<CILevelBack>(cards);
		Assert.Equal(4, endless.LevelNumber);
		Assert.DoesNotContain(cards.GetPositiveSeries(), c => c.theItem is CILevelBack);

		Draw<CISkill>(cards);
		Assert.NotNull(player.SkillPackage.Slot0Item);
		Draw<CILessEnemy>(cards);
		Assert.Equal(0.2f, extra.NextLevelReduceEnemyRate);
		Draw<CIMoreChest>(cards);
		Assert.True(endless.NotCalculateThingCtrl.MoreChest);
		Draw<CIReverseAim>(cards);
		player.Aim();
		Assert.Same(_ctrl.LightSector.BackShootAtPoint, player.CurrGun.ShootTarget);
		Draw<CIWaveJumper>(cards);
		Draw<CIWaveWormDisaster>(cards);
		Draw<CIWaveMothers>(cards);
		Draw<CIWaveRacing>(cards);
		Draw<CIWaveSmoke>(cards);
		Draw<CIWaveUnderground>(cards);
		Assert.True(extra.NextWaveJumper && extra.NextWaveWormDisaster && extra.NextWaveMothers
			&& extra.NextWaveRacing && extra.NextWaveSmoke && extra.NextWaveUnderground);

		// the level's end takes back what lasts one level
		extra.ResetInLevelEnd();
		player.Aim();
		Assert.False(extra.PowerUp);
		Assert.Same(_ctrl.LightSector.ShootAtPoint, player.CurrGun.ShootTarget);
	}

	/// <summary>Takes the card from the series CardsCtrl draws from and runs its effect.</summary>
	static void Draw<T>(CardsCtrl cards) where T : CardItem
	{
		var series = new List<CardsCtrl.CardPropDefine>(cards.GetPositiveSeries());
		series.AddRange(cards.GetNeutralSeries());
		CardsCtrl.CardPropDefine drawn = series.Find(c => c.theItem is T);
		Assert.NotNull(drawn);
		drawn.theItem.RunEffect();
	}
}
