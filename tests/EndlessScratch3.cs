using System;
using StandIn;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EndlessScratch3 : GameTest
{
	readonly ITestOutputHelper _out;
	public EndlessScratch3(ITestOutputHelper o) { _out = o; }
	void Dump(string what) { if (Engine.Errors.Count > 0) _out.WriteLine(what + ": " + string.Join("\n", Engine.Errors)); Engine.Errors.Clear(); }

	void Swap(UIPanelEndlessLevelComplete p)
	{
		foreach (UITabCtrl swap in new[] { p.PanelChooseItemGunSwitch.TabCtrl, p.PanelChooseItemSkillSwitch.TabCtrl, p.PanelChooseItemGunUpgrade.TabCtrl })
			if (swap.gameObject.activeInHierarchy) { _out.WriteLine("swap " + swap.transform.parent.name); swap.TabHeads[0].ButtProp.onClick.Invoke(); Engine.Frame(); }
	}

	[Theory]
	[InlineData(1, ArcadeLevelModeCtrl.ECharactor.Soldier)]
	[InlineData(2, ArcadeLevelModeCtrl.ECharactor.Gambler)]
	[InlineData(3, ArcadeLevelModeCtrl.ECharactor.Hacker)]
	[InlineData(4, ArcadeLevelModeCtrl.ECharactor.Soldier)]
	public void Run(int seed, ArcadeLevelModeCtrl.ECharactor ch)
	{
		UnityEngine.Random.InitState(seed);
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		new SIShockWave().SetUnlocked(); new SIFastShooting().SetUnlocked(); new SIAlugen().SetUnlocked();
		GameScenes.Boot();
		Assert.True(Engine.RunUntil(() => Engine.CurrentScene == 1 && GameMainCtrl.Instance.MainState == GameMainCtrl.EMainState.MainMenu, 10f));
		GameGlobalData.AddStars(50000);
		UICanvas c = UICanvas.Instance;
		c.EnterGuardSubModePanel(false, true);
		Engine.Run(0.5f);
		UIEndlessModeCtrl em = c.PanelGuardSubMode.EndlessModeCtrl;
		while (em.CharactorFocus.GetCurrentFocus().GetComponent<UICharactorOption>().Charactor != ch) em.CharactorFocus.FocusNext();
		em.Play();
		Engine.Run(1f);
		Dump("play");
		EndlessLevelModeCtrl mode = GamePlayCtrl.Instance.EndlessLevelMode;
		UIPanelEndlessLevelComplete p = c.PanelEndlessLevelComplete;
		// jump ahead to the boss levels with the game's own level-next
		int round = 0;
		while (mode.LevelNumber < 9 && round < 12)
		{
			round++;
			if (round == 2) { mode.LevelNumber = 5; }
			Assert.True(Engine.RunUntil(() => { GamePlayCtrl.Instance.LetAllEnemyDie(); return p.gameObject.activeSelf || c.PanelGameOver.gameObject.activeSelf; }, 200f));
			if (c.PanelGameOver.gameObject.activeSelf) { _out.WriteLine("died"); break; }
			_out.WriteLine("level " + mode.LevelNumber + " type " + mode.NextToGoType + " waves " + mode.CurrentLevelCtrl.Waves.Length + " " + mode.CurrentLevelCtrl.Waves[0]?.name + " hp " + GamePlayCtrl.Instance.Player.CurrentHP);
			Dump("level");
			if (p.CardCtrl.gameObject.activeSelf)
			{
				p.CardCtrl.OpenCardAnim(0);
				Engine.RunUntil(() => p.CardCtrl.ShowArea.activeSelf, 2f); Engine.Run(0.7f);
				_out.WriteLine("card " + p.CardCtrl.CardDesc.text);
				p.CardCtrl.ConfirmCurrent(); Engine.Frame(); Swap(p); Dump("card");
			}
			if (!p.gameObject.activeSelf) continue;
			switch (round % 6)
			{
				case 0: _out.WriteLine("restore"); p.RestorePlayerHP(); break;
				case 1: p.ShowGunItems(); break;
				case 2: p.ShowSkillItems(); break;
				case 3: _out.WriteLine("upgrade"); p.ConfirmUseGunUpgrade(); Engine.Frame(); Swap(p); break;
				case 4: if (p.BtnGamble.activeSelf) p.ShowGamble(); else p.ShowAbilityItems(); break;
				case 5: if (p.BtnOverheat.activeSelf) { _out.WriteLine("overheat"); p.Overheat(); } else p.GiveUp(); break;
			}
			Engine.Frame();
			Dump("cat");
			if (p.gameObject.activeSelf && p.ItemSelectArea.activeSelf)
			{
				UITabHead head = Array.Find(p.TabCtrl.TabHeads, h => h != null);
				head.ButtProp.onClick.Invoke(); head.ButtProp.onClick.Invoke(); Engine.Frame();
				_out.WriteLine("took " + ((UIItem)head).theItem.GetType().Name);
				Swap(p);
			}
			Dump("took");
			_out.WriteLine("open " + p.gameObject.activeSelf + " level " + mode.LevelNumber);
			if (p.gameObject.activeSelf) { p.GiveUp(); }
		}
		Assert.True(Engine.RunUntil(() => c.PanelGameOver.gameObject.activeSelf, 300f));
		Engine.Run(1f);
		Dump("over");
		c.PanelGameOver.AdsAdaptExit();
		Engine.Run(1f);
		Dump("home");
	}
}
