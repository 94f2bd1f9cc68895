// Items on the scene that example/ builds: the upgrade and research screens bought with stars, the
// reward pools of a run, the skills used from their buttons, and the fate cards of an Endless run.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
	/// <summary>
	/// Set by Boot and read by every helper and test below, so Boot has to run before StartRun or
	/// any use of the panels.
	/// </summary>
	UICanvas _canvas;

	/// <summary>A player who passed the tutorial and a Normal run, on the menu.</summary>
	void Boot()
	{
		// The counters are saved before BootToMenu so the menu reads them when it starts;
		// MenuJobsTests shows the Endless button stays locked until the Normal pass count is
		// saved.
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		GameStatistic.SaveAddition(GameStatistic.EItem.PassNormalCnt, 1);
		BootToMenu();
		_canvas = UICanvas.Instance;
	}

	/// <summary>Plays from the mode's options: Play, until the play screen shows.</summary>
	void StartRun(bool endless)
	{
		// Exactly one flag is set: the first for an Arcade run, as OpenArcadeOptions in
		// MenuJobsTests passes it alone, the second for an Endless one.
		_canvas.EnterGuardSubModePanel(!endless, endless);
		Engine.Run(0.5f);
		if (endless)
		{
			_canvas.PanelGuardSubMode.EndlessModeCtrl.Play();
		}
		else
		{
			_canvas.PanelGuardSubMode.ArcadeModeCtrl.Play();
		}
		// RunUntil fails the test if the play panel has not shown within 10 s of engine time.
		Assert.True(Engine.RunUntil(() => _canvas.PanelGamePlay.gameObject.activeInHierarchy, 10f));
		Engine.Frame();
	}

	/// <summary>Taps a tab head of the screen by its name.</summary>
	static void Tab(UITabCtrl tabs, string name)
	{
		// Single throws when no head or more than one head carries the name, so a renamed tab
		// fails here and not at a later assertion.
		tabs.TabHeads.Single(h => h.name == name).ButtProp.onClick.Invoke();
		Engine.Run(0.1f);
	}

	[Fact]
	public void UpgradePanelUpgradesForStarsUpToTheMaximumAndTheNextRunStartsUpgraded()
	{
		Boot();
		// 600 stars pay for exactly the two purchases below, which take the item from level 1 to 3
		// and leave 0, so the third purchase is refused.
		GameGlobalData.StarAmount = 600;
		UIPanelUpgrade panel = _canvas.PanelUpgrade;
		_canvas.EnterUpgradePanel();
		Engine.Frame();
		Assert.True(panel.ScrollViewSkill.gameObject.activeSelf);
		Tab(panel.UpgradeTabTypeCtrl, "Abilities");
		Assert.False(panel.ScrollViewSkill.gameObject.activeSelf);
		UIUpgradeItem up = panel.ScrollViewAbilities.GetComponentsInChildren<UIUpgradeItem>().Single(u => u.ItemName == "AICriticalLv1");

		up.PurchaseUpgrade();
		up.PurchaseUpgrade();
		Assert.Equal(3, up.theItem.GetUpLevel());
		Assert.Equal(3, up.LevelDispCtrl.Items.Count(p => p.State == TwoStateItem.EState.On));
		Assert.Equal(0, GameGlobalData.StarAmount);
		// Refused for want of stars: the level stays 3 and the button stops being interactable.
		up.PurchaseUpgrade();
		Assert.Equal(3, up.theItem.GetUpLevel());
		Assert.False(up.UpgradeBtn.interactable);

		// From 5000 stars the first two purchases take the level to 5 for 1400 stars together,
		// leaving 3600; the third, at the maximum, changes neither the level nor the balance.
		GameGlobalData.AddStars(5000);
		for (int i = 0; i < 3; i++)
		{
			up.PurchaseUpgrade();
		}
		Assert.Equal(5, up.theItem.GetUpLevel());
		Assert.Equal(5000 - 600 - 800, GameGlobalData.StarAmount);
		// At the maximum the row swaps its upgrade button for the max tip.
		Assert.True(up.LevelMaxTip.activeSelf);
		Assert.False(up.UpgradeBtn.gameObject.activeSelf);

		// A new Arcade run reads the bought level, so the player's critical ability starts
		// upgraded.
		StartRun(false);
		Assert.Equal(5 + 4, GamePlayCtrl.Instance.Player.AbilityPacakge.CriticalLv1.CriticalPercent);
		NoErrors();
	}

	[Fact]
	public void ResearchUnlocksForStarsThenThePoolOffersTheItemMarkedNewUntilPicked()
	{
		Boot();
		// 299 is one star short: the purchase below is refused, one more star makes 300, and after
		// the unlock the balance is 0, so the price is 300.
		GameGlobalData.StarAmount = 299;
		UIPanelUnlock panel = _canvas.PanelUnlock;
		_canvas.EnterResearch();
		Engine.Run(0.1f);
		// The skill tab lists a row for every skill item.
		Assert.Equal(SkillItemMgr.GetAllSkillItem().Count, panel.ScrollViewSkill.GetComponentsInChildren<UIUnlockResearchItem>().Length);
		Tab(panel.TabTypeCtrl, "Abilities");
		UIUnlockResearchItem[] rows = panel.ScrollViewAbilities.GetComponentsInChildren<UIUnlockResearchItem>();
		UIUnlockResearchItem res = rows.Single(r => r.ItemName == "AIMoneyLv1");
		// the locked ones come first
		Assert.True(Array.IndexOf(rows, res) < Array.FindIndex(rows, r => r.ItemName == "AIMaxHPLv1"));

		// The button is disabled, but PurchaseUnlock is called directly to show that it checks the
		// balance itself and unlocks nothing.
		Assert.False(res.UnlockBtn.interactable);
		res.PurchaseUnlock();
		Assert.False(res.theItem.HasUnlocked());
		GameGlobalData.AddStars(1);
		// The rows are refreshed after the stars change, before the second try.
		panel.RefreshAfterPurchase();
		res.PurchaseUnlock();
		Assert.True(res.theItem.HasUnlocked());
		Assert.True(res.UnlockArea.activeSelf);
		Assert.Equal(0, GameGlobalData.StarAmount);
		// A fresh unlock is marked new until the player picks it in a run (see the last
		// assertion).
		Assert.True(UpgradeAbleItem.IsNewUnlockedItem("AIMoneyLv1"));

		// switched off in the research panel, it leaves the pool; on again, the new one is offered
		res.EnableToggle.isOn = false;
		// Setting isOn alone is followed by CheckToggleAndSetEnable each time; it is this call
		// that applies the toggle.
		res.CheckToggleAndSetEnable();
		StartRun(true);
		EndlessLevelModeCtrl endless = GamePlayCtrl.Instance.EndlessLevelMode;
		Assert.DoesNotContain(endless.GetAbilityCategoryItems(), i => i is AIMoneyLv1);
		res.EnableToggle.isOn = true;
		res.CheckToggleAndSetEnable();
		// Single fails if the re-enabled item is missing from the ability pool or offered twice.
		Item offered = endless.GetAbilityCategoryItems().OfType<AIMoneyLv1>().Single();
		// Confirming the reward puts the ability in use and takes its new mark away.
		_canvas.PanelEndlessLevelComplete.ConfirmUseSetItem(offered);
		Assert.True(GamePlayCtrl.Instance.Player.AbilityPacakge.MoneyLv1.IsUsing());
		Assert.False(UpgradeAbleItem.IsNewUnlockedItem("AIMoneyLv1"));
		NoErrors();
	}

	[Fact]
	public void ThePoolsOfferAThirdSkillBesideTwoHeldAndAbilitiesLevelAfterLevel()
	{
		Boot();
		StartRun(false);
		ArcadeLevelModeCtrl arcade = GamePlayCtrl.Instance.ArcadeLevelMode;
		// RunEffect gives the two skills directly, without the reward screen.
		new SIFlashLight().RunEffect();
		new SICircularSaw().RunEffect();

		// the skills held and those still locked are not offered
		Item[] skills = arcade.GetSkillCategoryItems();
		// Only the two unlocked skills not held are offered.
		Assert.Equal(2, skills.Length);
		Assert.All(skills, s => Assert.True(((SkillItem)s).HasUnlocked() && !(s is SIFlashLight) && !(s is SICircularSaw)));
		// each level's offer: an ability taken comes again at its next level, or not once at its last
		for (int level = 1; level <= 8; level++)
		{
			// LevelNumber is set directly to step through eight levels; each level's offer must
			// hold two abilities not in use, and the first is then taken.
			arcade.LevelNumber = level;
			Item[] abilities = arcade.GetAbilityCategoryItems();
			Assert.Equal(2, abilities.Length);
			Assert.All(abilities, a => Assert.False(((AbilityItem)a).GetAbility().IsUsing()));
			abilities[0].RunEffect();
		}
		NoErrors();
	}

	[Fact]
	public void ASkillIsUsedFromItsButtonAndItsSawsFlyOnAfterTheThrow()
	{
		Boot();
		StartRun(false);
		// Holding one skill fills the first skill button only; the 0.1 s lets the buttons update.
		new SICircularSaw().RunEffect();
		Engine.Run(0.1f);
		SkillButton button = _canvas.PanelGamePlay.SkillBtns[0];
		Skill saw = GamePlayCtrl.Instance.Player.SkillPackage.CircularSaw;
		Assert.True(button.UIButton.interactable);
		Assert.False(_canvas.PanelGamePlay.SkillBtns[1].UIButton.interactable);

		// The tap runs the saw at once; half a second later it is in cooldown, its button disabled
		// with the countdown showing, and its bullets still fly under the runtime parent.
		button.UIButton.onClick.Invoke();
		Assert.Equal(Skill.EState.Running, saw.State);
		Engine.Run(0.5f);
		Assert.Equal(Skill.EState.CD, saw.State);
		Assert.False(button.UIButton.interactable);
		Assert.True(button.CDCountDown.gameObject.activeSelf);
		Assert.NotEmpty(GamePlayCtrl.Instance.BulletRuntimeParent.GetComponentsInChildren<Bullet>());
		NoErrors();
	}

	[Fact]
	public void AWeaponPickedAsARewardIsEquippedAndAimed()
	{
		Boot();
		StartRun(true);
		GuardPlayerGunPackage guns = GamePlayCtrl.Instance.Player.GunPackage;

		// The first gun offered is confirmed as if picked on the level-complete screen.
		Item offered = GamePlayCtrl.Instance.EndlessLevelMode.GetGunCategoryItems(2)[0];
		_canvas.PanelEndlessLevelComplete.ConfirmUseSetItem(offered);

		// The rifle keeps slot 0, the reward fills slot 1 and becomes the current gun, aimed at
		// the light sector's shoot point.
		Assert.Same(guns.Rifle, guns.Slot0);
		Assert.Same(offered, guns.Slot1Item);
		Assert.Same(guns.Slot1, GamePlayCtrl.Instance.Player.CurrGun);
		Assert.Same(GamePlayCtrl.Instance.LightSector.ShootAtPoint, guns.Slot1.ShootTarget);
		NoErrors();
	}

	[Fact]
	public void EachCardDrawnInAnEndlessRunChangesTheRun()
	{
		Boot();
		StartRun(true);
		EndlessLevelModeCtrl endless = GamePlayCtrl.Instance.EndlessLevelMode;
		EndlessRuntimeExtra extra = endless.RuntimeExtra;
		GuardPlayer player = GamePlayCtrl.Instance.Player;
		PlayerLightSector sector = GamePlayCtrl.Instance.LightSector;
		CardsCtrl cards = _canvas.PanelEndlessLevelComplete.CardCtrl;
		// HP 1 lets the regen card's heal read as 2, and level 5 lets the level-back card's step
		// read as 4.
		player.CurrentHP = 1;
		endless.LevelNumber = 5;

		Draw<CIAbility>(cards);
		Assert.Equal(1, player.GetComponentsInChildren<Ability>(true).Count(a => a.IsUsing()));
		int score = endless.ScoreGotInRuntime;
		Draw<CIAddScore>(cards);
		// At least 100, since the checks allow the score to grow by more.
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
		// Once drawn, the level-back card leaves the positive series.
		Assert.DoesNotContain(cards.GetPositiveSeries(), c => c.theItem is CILevelBack);

		Draw<CISkill>(cards);
		Assert.NotNull(player.SkillPackage.Slot0Item);
		Draw<CILessEnemy>(cards);
		Assert.Equal(0.2f, extra.NextLevelReduceEnemyRate);
		Draw<CIMoreChest>(cards);
		Assert.True(endless.NotCalculateThingCtrl.MoreChest);
		Draw<CIReverseAim>(cards);
		// Aim is called so the current gun takes the reversed target before it is read.
		player.Aim();
		Assert.Same(sector.BackShootAtPoint, player.CurrGun.ShootTarget);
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
		// Aim again after the level-end reset, so the gun returns to the front shoot point.
		player.Aim();
		Assert.False(extra.PowerUp);
		Assert.Same(sector.ShootAtPoint, player.CurrGun.ShootTarget);
		NoErrors();
	}

	/// <summary>Takes the card from the series CardsCtrl draws from and runs its effect.</summary>
	static void Draw<T>(CardsCtrl cards) where T : CardItem
	{
		// Searches the positive series, then the neutral one, for the first card of type T;
		// NotNull fails when neither holds one.
		CardsCtrl.CardPropDefine drawn = cards.GetPositiveSeries().Concat(cards.GetNeutralSeries()).FirstOrDefault(c => c.theItem is T);
		Assert.NotNull(drawn);
		// The effect runs directly, without the card animation or ConfirmCurrent.
		drawn.theItem.RunEffect();
	}
}
