using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StandIn;
using Xunit;

/// <summary>
/// Skills on the stand-in clock, put into the player's slots through their items as a reward does.
/// The player object stays inactive: only its skill, gun and hit logic run.
/// </summary>
public class SkillTests : GameTest
{
	readonly GamePlayCtrl _ctrl;
	readonly GuardPlayer _player;
	readonly GuardPlayerSkillPackage _skills;

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	public SkillTests()
	{
		MissionModeCtrl.ToGoMissionNumber = 1;
		_ctrl = new GameObject("GamePlayCtrl").AddComponent<GamePlayCtrl>();
		_ctrl.GamePlayMode = GameDef.EGamePlayMode.Mission;
		_ctrl.RuntimeStat = new GamePlayRuntimeStat();
		_ctrl.RuntimeAchMgr = new GameRuntimeAchMgr();
		RunBeingPlayed();
		_ctrl.SoundEffectOM = Add<SoundEffectObjMgr>(_ctrl.gameObject, "SoundEffectOM");
		_ctrl.LightSector = Add<PlayerLightSector>(_ctrl.gameObject, "LightSector");
		_ctrl.LightSector.ShootAtPoint = new GameObject("ShootAtPoint").transform;
		_ctrl.EndlessLevelMode = Add<EndlessLevelModeCtrl>(_ctrl.gameObject, "EndlessLevelMode");
		_ctrl.EndlessLevelMode.gameObject.SetActive(false);
		_ctrl.EndlessLevelMode.RuntimeExtra = new EndlessRuntimeExtra();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		UICanvas ui = new GameObject("UICanvas").AddComponent<UICanvas>();
		GameObject panel = new GameObject("PanelGamePlay");
		panel.SetActive(false);
		ui.PanelGamePlay = panel.AddComponent<UIPanelGamePlay>();
		ui.PanelGamePlay.OnDamageEffect = Add<UIOnDamageEffect>(panel, "OnDamageEffect");
		ui.PanelGamePlay.OnDamageEffect.Img = ui.PanelGamePlay.OnDamageEffect.gameObject.AddComponent<Image>();
		ui.PanelGamePlay.HPArea = Add<HPDisp>(panel, "HPArea");
		ui.PanelGamePlay.HPArea.HPItemsCtrl = ui.PanelGamePlay.HPArea.gameObject.AddComponent<TwoStateItemCtrl>();

		GameObject p = new GameObject("Player");
		p.SetActive(false);
		_player = _ctrl.Player = p.AddComponent<GuardPlayer>();
		_player.CurrentHP = 3;
		_player.CurrGun = Add<Gun>(p, "RifleGun");
		_player.GunPackage = new GuardPlayerGunPackage();
		_player.AbilityPacakge = new GuardPlayerAbilityPackage
		{
			TriBladeLv1 = p.AddComponent<AbilityTriBladeLv1>(),
			AutoProtectLv1 = p.AddComponent<AbilityAutoProtectLv1>(),
			AutoProtectLv2 = p.AddComponent<AbilityAutoProtectLv2>(),
			SkillCDLv1 = p.AddComponent<AbilitySkillCDLv1>(),
			SkillCDLv2 = p.AddComponent<AbilitySkillCDLv2>(),
			GunFireLv1 = p.AddComponent<AbilityGunFireLv1>(),
		};
		_skills = _player.SkillPackage = new GuardPlayerSkillPackage
		{
			SelfProtect = Add<SkillSelfProtect>(p, "SelfProtect"),
			GodMode = Add<SkillGodMode>(p, "GodMode"),
			DoubleGun = Add<SkillDoubleGun>(p, "DoubleGun"),
			AttUp = Add<SkillAttUp>(p, "AttUp"),
			LandMineCircle = Add<SkillLandMineCircle>(p, "LandMineCircle"),
			CircularSaw = Add<SkillCircularSaw>(p, "CircularSaw"),
		};
		_skills.SelfProtect.ShieldGO = new GameObject("Shield");
		_skills.GodMode.ShieldGO = new GameObject("Shield");
		_skills.LandMineCircle.TheGun = Add<Gun>(p, "MineBombGun");
		_skills.CircularSaw.TheGun = Add<Gun>(p, "CircularSawGun");
		Engine.Frame();
	}

	[Fact]
	public void ASlotSkillRunsThroughItsCooldownBackToIdle()
	{
		new SIGodMode().RunEffect();
		new SICircularSaw().RunEffect();
		new SIAttUp().RunEffect();      // both slots taken: nothing changes
		Assert.Same(_skills.GodMode, _skills.Slot0);
		Assert.Same(_skills.CircularSaw, _skills.Slot1);
		SkillGodMode godMode = _skills.GodMode;

		_player.UseSkillAtSlot(0);
		Assert.Equal(Skill.EState.Running, godMode.State);
		Engine.Run(godMode.Duration + 0.05f);
		Assert.Equal(Skill.EState.CD, godMode.State);
		_player.UseSkillAtSlot(0);      // refused while cooling down
		Assert.Equal(Skill.EState.CD, godMode.State);
		Engine.Run(godMode.CDTimeSec);
		Assert.Equal(Skill.EState.Idle, godMode.State);
		Assert.False(godMode.IsCD());

		_skills.TakeOffSkill(_skills.Slot0Item);
		new SIAttUp().RunEffect();
		Assert.Same(_skills.AttUp, _skills.Slot0);
	}

	[Fact]
	public void ForbiddenSkillsDoNotStartButSelfProtectFollowsEveryHit()
	{
		_player.IsSkillForbidden = true;
		_skills.GodMode.UseSkill();
		Assert.Equal(Skill.EState.Idle, _skills.GodMode.State);

		_player.OnHit((Enemy)null);
		Assert.Equal(2, _player.CurrentHP);
		Assert.Equal(Skill.EState.Running, _skills.SelfProtect.State);
		Assert.True(_skills.SelfProtect.ShieldGO.activeSelf);
		Engine.Run(_player.DamageProtectionDuration + 0.05f);
		Assert.Equal(Skill.EState.Idle, _skills.SelfProtect.State);
		Assert.False(_skills.SelfProtect.ShieldGO.activeSelf);

		_player.OnHit((Enemy)null);
		Assert.Equal(1, _player.CurrentHP);
		Assert.Equal(Skill.EState.Running, _skills.SelfProtect.State);
	}

	[Fact]
	public void GodModeBlocksDamageOnlyWhileRunning()
	{
		_skills.GodMode.UseSkill();
		_player.OnHit((Enemy)null);
		Assert.Equal(3, _player.CurrentHP);
		Assert.Equal(1, _ctrl.RuntimeStat.GetInCache(GameStatistic.EItem.DefenseAvoidInjuryCnt));

		Engine.Run(_skills.GodMode.Duration + 0.05f);
		_player.OnHit((Enemy)null);
		Assert.Equal(2, _player.CurrentHP);
	}

	[Fact]
	public void DoubleGunCopyFiresAndStopsWithThePlayer()
	{
		_player.Fire();
		_skills.DoubleGun.UseSkill();
		Gun copy = _skills.DoubleGun.CopyGun;
		Assert.Equal(Gun.EState.Firing, copy.State);   // cast while already shooting
		_player.StopFire();
		Assert.Equal(Gun.EState.Idle, copy.State);
		_player.Fire();
		Assert.Equal(Gun.EState.Firing, copy.State);

		Engine.Run(_skills.DoubleGun.Duration + 0.05f);
		Assert.Null(_skills.DoubleGun.CopyGun);
		Assert.True(copy == null);
		Assert.Equal(Skill.EState.CD, _skills.DoubleGun.State);
	}

	[Fact]
	public void AttUpRaisesTheAttackForItsDurationAndGivesItBack()
	{
		Gun gun = _player.CurrGun;
		gun.Att = 100;
		gun.CanUseUpAtt = true;
		_skills.AttUp.UseSkill();
		Assert.Equal(150, gun.GetAtt());
		Engine.Run(_skills.AttUp.Duration + 0.05f);
		Assert.Equal(100, gun.GetAtt());
	}

	[Fact]
	public void LandMineCircleIsCountedForItsAchievement()
	{
		_skills.LandMineCircle.UseSkill();
		Engine.Run(0.3f);
		Assert.Equal(1, _ctrl.RuntimeStat.GetInCache(GameStatistic.EItem.SkillLandmineCircleUseCnt));
		Assert.Equal(Skill.EState.CD, _skills.LandMineCircle.State);
	}

	[Fact]
	public void OwnedSkillItemsAreTheFreeAndTheUnlockedOnes()
	{
		List<string> owned = SkillItemMgr.GetAllSkillItem(true).ConvertAll(si => si.GetType().Name);
		Assert.Equal(new[] { "SIFlashLight", "SICircularSaw", "SIFastShooting", "SIWebGun", "SIElectricFence" }, owned);
		new SIGodMode().SetUnlocked();
		Assert.Contains("SIGodMode", SkillItemMgr.GetAllSkillItem(true).ConvertAll(si => si.GetType().Name));
		Assert.Equal(23, SkillItemMgr.GetAllSkillItem().Count);
	}

	[Fact]
	public void AnUpgradedSkillItemTunesItsSkillWhenAGameStarts()
	{
		SICircularSaw saw = new SICircularSaw();
		saw.Upgrade();
		saw.Upgrade();      // level 3: two levels past the first, 10% off the cooldown each
		// a whole start from the splash, in place of the hand-built player above
		Engine.Reset();
		GameScenes.Boot();
		Assert.True(Engine.RunUntil(() => Engine.CurrentScene == 1 && GameMainCtrl.Instance.MainState == GameMainCtrl.EMainState.MainMenu, 10f));
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		Program.StartArcade();

		GuardPlayerSkillPackage skills = GamePlayCtrl.Instance.Player.SkillPackage;
		Assert.Equal(4f, skills.CircularSaw.CDTimeSec, 3);
		Assert.Equal(1f, skills.FlashLight.LightStayDuration);     // owned, not upgraded
		Assert.Empty(Engine.Errors);
	}
}
