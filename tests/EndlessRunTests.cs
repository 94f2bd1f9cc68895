// The Endless run on the scene that example/ builds, from the mode choice's Endless button to its
// result: a quick start bought with stars, the Flare illumination chosen, levels cleared with a
// fate card and a reward between them, and the death that saves the rank score and death count; a
// skill reward with one skill left; the extra stick card's wall pusher, pushed back as far by each
// hit.
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndlessRunTests : GameTest
{
	[Fact]
	public void AQuickStartedFlareRunDrawsACardTakesRewardsAndItsDeathSavesTheRankScore()
	{
		UnityEngine.Random.InitState(5);
		// a player who passed the tutorial and a Normal run before
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		GameStatistic.SaveAddition(GameStatistic.EItem.PassNormalCnt, 1);
		BootToMenu();
		GameGlobalData.AddStars(5000);
		UICanvas canvas = UICanvas.Instance;
		canvas.PanelMain.OpenSubModePanel();
		Engine.Frame();
		Button open = canvas.PanelGuardSubMode.ModeSelect.transform.Find("BtnEndless").GetComponent<Button>();
		Assert.True(open.interactable);
		open.onClick.Invoke();
		Engine.Run(0.5f);
		UIEndlessModeCtrl options = canvas.PanelGuardSubMode.EndlessModeCtrl;
		Assert.True(options.gameObject.activeInHierarchy);

		// the quick start is paid and shows its gun; the flare option, then Play
		options.QuickStartCtrl.BuyUseQuickStart();
		Engine.Frame();
		Assert.Equal(1000, GameGlobalData.StarAmount);
		Assert.True(options.QuickStartCtrl.GOQuickInfo.activeSelf);
		string gun = options.QuickStartCtrl.GunItem.theItem.GetType().Name;
		while (options.IlluminationFocus.GetCurrentFocus().GetComponent<UIIlluminationOption>().Illumination != EndlessLevelModeCtrl.EIllumination.Flare)
		{
			options.IlluminationFocus.FocusNext();
		}
		options.Play();
		Assert.Equal(EndlessLevelModeCtrl.EIllumination.Flare, EndlessLevelModeCtrl.ToGoIllumination);
		Engine.Run(1f);
		EndlessLevelModeCtrl mode = GamePlayCtrl.Instance.EndlessLevelMode;
		Assert.Equal(EndlessLevelModeCtrl.ESubMode.Arcade, mode.SubMode);
		Assert.Equal(EndlessLevelModeCtrl.EIllumination.Flare, mode.Illumination);
		Assert.Equal(4, mode.LevelNumber);
		Assert.Equal(300, mode.ScoreGotInRuntime);
		Assert.Contains(gun, new[] { GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name, GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name });
		Assert.Null(options.QuickStartCtrl.GetQuickStartItem());

		// each level's enemies die as they come; the level's end brings a fate card (at the latest
		// five levels after the last) and a reward, whose choice starts the next level
		UIPanelEndlessLevelComplete complete = canvas.PanelEndlessLevelComplete;
		bool cardDrawn = false;
		while (!cardDrawn)
		{
			int score = mode.ScoreGotInRuntime;
			Assert.True(Engine.RunUntil(() => { GamePlayCtrl.Instance.LetAllEnemyDie(); return complete.gameObject.activeSelf; }, 200f));
			Assert.True(mode.ScoreGotInRuntime > score);
			cardDrawn = complete.CardCtrl.gameObject.activeSelf;
			if (cardDrawn)
			{
				complete.CardCtrl.OpenCardAnim(1);
				Assert.True(Engine.RunUntil(() => complete.CardCtrl.ShowArea.activeSelf, 2f));
				Assert.NotEqual("", complete.CardCtrl.CardDesc.text);
				Engine.Run(0.7f);
				complete.CardCtrl.ConfirmCurrent();
				Assert.False(complete.CardCtrl.gameObject.activeSelf);
				Engine.Frame();
				// a card that hands over a gun or skill with both slots full: the first held one goes
				foreach (UITabCtrl swap in new[] { complete.PanelChooseItemGunSwitch.TabCtrl, complete.PanelChooseItemSkillSwitch.TabCtrl })
				{
					if (swap.gameObject.activeInHierarchy)
					{
						swap.TabHeads[0].ButtProp.onClick.Invoke();
					}
				}
			}
			EndlessLevelCtrl level = mode.CurrentLevelCtrl;
			complete.ShowAbilityItems();
			Engine.Frame();
			UITabHead head = Array.Find(complete.TabCtrl.TabHeads, h => h != null);
			head.ButtProp.onClick.Invoke();
			head.ButtProp.onClick.Invoke();
			Assert.False(complete.gameObject.activeSelf);
			Assert.NotSame(level, mode.CurrentLevelCtrl);
			Assert.True(Time.timeScale > 0f);
		}

		// the guard left alone dies: the score and the death are saved, the run's stars credited once
		Assert.True(Engine.RunUntil(() => canvas.PanelGameOver.gameObject.activeSelf, 300f));
		Engine.Run(1f);
		Assert.Equal(mode.ScoreGotInRuntime, EndlessLevelModeCtrl.GetMaxRankScore());
		Assert.Equal(1, EndlessLevelModeCtrl.GetDeadCount(mode.LevelNumber));
		Assert.Equal(1000 + mode.StarGotInRuntime, GameGlobalData.StarAmount);
		canvas.PanelGameOver.AdsAdaptExit();
		Engine.Run(0.5f);
		Assert.True(options.gameObject.activeInHierarchy);
		Assert.Equal(mode.ScoreGotInRuntime.ToString(), options.TxtBestScore.text);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	[Fact]
	public void ALevelsSkillRewardOffersTheOneSkillLeft()
	{
		// a player who switched off four of the five free skills in the research list
		foreach (SkillItem off in new SkillItem[] { new SICircularSaw(), new SIElectricFence(), new SIFlashLight(), new SIWebGun() })
		{
			off.SetEnabled(false);
		}
		UICanvas canvas = PlayEndlessAfterANormalPass();

		UIPanelEndlessLevelComplete complete = canvas.PanelEndlessLevelComplete;
		Assert.True(Engine.RunUntil(() => { GamePlayCtrl.Instance.LetAllEnemyDie(); return complete.gameObject.activeSelf; }, 200f));
		complete.ShowSkillItems();
		Engine.Frame();
		UITabHead head = Assert.Single(complete.TabCtrl.TabHeads, h => h != null);
		Assert.IsType<SIFastShooting>(((UIItem)head).theItem);
		Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
	}

	[Fact]
	public void TheExtraStickCardsWallPusherIsPushedBackAsFarByEachHit()
	{
		UICanvas canvas = PlayEndlessAfterANormalPass();

		// the extra stick card's wall pusher comes with the next level
		EndlessLevelModeCtrl mode = GamePlayCtrl.Instance.EndlessLevelMode;
		mode.NotCalculateThingCtrl.NextExtraStick = true;
		UIPanelEndlessLevelComplete complete = canvas.PanelEndlessLevelComplete;
		Assert.True(Engine.RunUntil(() => { GamePlayCtrl.Instance.LetAllEnemyDie(); return complete.gameObject.activeSelf; }, 200f));
		Assert.False(complete.CardCtrl.gameObject.activeSelf);
		complete.ShowAbilityItems();
		Engine.Frame();
		UITabHead head = Array.Find(complete.TabCtrl.TabHeads, h => h != null);
		head.ButtProp.onClick.Invoke();
		head.ButtProp.onClick.Invoke();
		Engine.Run(1f);
		WallPusher pusher = UnityEngine.Object.FindObjectOfType<WallPusher>();
		Assert.NotNull(pusher);

		// a shot pushes it back by its attack / 420 over 0.1 s (six frames); a second one, after the
		// first push is over, as far
		for (int i = 0; i < 2; i++)
		{
			Bullet bullet = GamePlayCtrl.Instance.PlayObjMgr.GetBulletByName("Bullet", GamePlayCtrl.Instance.BulletRuntimeParent);
			// the attack that a gun gives the bullets it fires
			bullet.Att = 42;
			float before = pusher.transform.localPosition.y;
			pusher.OnBulletHitIndirectly(bullet);
			for (int frame = 0; frame < 6; frame++)
			{
				Engine.Frame();
			}
			Assert.Equal(0.1f, pusher.transform.localPosition.y - before, 3);
			Engine.Run(0.5f);
		}
		NoErrors();
	}

	/// <summary>A player past the tutorial and a Normal pass plays Endless from the mode choice.</summary>
	static UICanvas PlayEndlessAfterANormalPass()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		GameStatistic.SaveAddition(GameStatistic.EItem.PassNormalCnt, 1);
		BootToMenu();
		UICanvas canvas = UICanvas.Instance;
		canvas.PanelMain.OpenSubModePanel();
		Engine.Frame();
		canvas.PanelGuardSubMode.ModeSelect.transform.Find("BtnEndless").GetComponent<Button>().onClick.Invoke();
		Engine.Run(0.5f);
		canvas.PanelGuardSubMode.EndlessModeCtrl.Play();
		Engine.Run(1f);
		return canvas;
	}
}
