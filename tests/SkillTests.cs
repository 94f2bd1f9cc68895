// The player's skills in an Arcade run on the scene that example/ builds, put into the slots
// through their items as a reward does: the slots, the cooldown and forbidden skills; the shields
// of a hit; the skills that work on the gun, the shadow gun's bot turned with the light; and the
// owned skill items' upgrades at a game start.
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SkillTests : GameTest
{
	GuardPlayer _player;
	GuardPlayerSkillPackage _skills;

	/// <summary>A player who passed the tutorial starts an Arcade run from the menu.</summary>
	void StartRun()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		BootToMenu();
		Program.StartArcade();
		Engine.Frame();
		_player = GamePlayCtrl.Instance.Player;
		_skills = _player.SkillPackage;
	}

	static int Stat(GameStatistic.EItem item)
	{
		return GamePlayCtrl.Instance.RuntimeStat.GetInCache(item);
	}

	[Fact]
	public void SlotSkillsCoolDownBackToIdleAndAreRefusedWhileForbidden()
	{
		StartRun();
		new SIGodMode().RunEffect();
		new SILandMineCircle().RunEffect();
		new SIAttUp().RunEffect();      // both slots taken: nothing changes
		Assert.Same(_skills.GodMode, _skills.Slot0);
		Assert.Same(_skills.LandMineCircle, _skills.Slot1);

		// the ring of mines is counted for its achievement
		_player.UseSkillAtSlot(1);
		Engine.Run(0.3f);
		Assert.Equal(1, Stat(GameStatistic.EItem.SkillLandmineCircleUseCnt));
		Assert.Equal(Skill.EState.CD, _skills.LandMineCircle.State);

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

		_player.StartSkillForbidden();
		_player.UseSkillAtSlot(0);
		Assert.Equal(Skill.EState.Idle, godMode.State);

		_skills.TakeOffSkill(_skills.Slot0Item);
		new SIAttUp().RunEffect();
		Assert.Same(_skills.AttUp, _skills.Slot0);
		NoErrors();
	}

	[Fact]
	public void GodModeBlocksHitsOnlyWhileRunningAndSelfProtectFollowsEveryHit()
	{
		StartRun();
		int hp = _player.CurrentHP;
		_skills.GodMode.UseSkill();
		_player.OnHit((Enemy)null);
		Assert.Equal(hp, _player.CurrentHP);
		Assert.Equal(1, Stat(GameStatistic.EItem.DefenseAvoidInjuryCnt));
		Engine.Run(_skills.GodMode.Duration + 0.05f);

		// a hit that goes through: the shield shows for the protection after it
		_player.OnHit((Enemy)null);
		Assert.Equal(hp - 1, _player.CurrentHP);
		Assert.Equal(Skill.EState.Running, _skills.SelfProtect.State);
		Assert.True(_skills.SelfProtect.ShieldGO.activeSelf);
		Engine.Run(_player.DamageProtectionDuration + 0.05f);
		Assert.Equal(Skill.EState.Idle, _skills.SelfProtect.State);
		Assert.False(_skills.SelfProtect.ShieldGO.activeSelf);

		// even with skills forbidden
		_player.StartSkillForbidden();
		_player.OnHit((Enemy)null);
		Assert.Equal(hp - 2, _player.CurrentHP);
		Assert.Equal(Skill.EState.Running, _skills.SelfProtect.State);
		NoErrors();
	}

	[Fact]
	public void DoubleGunsCopyFiresAndStopsWithThePlayerAndAttUpRaisesTheAttackForItsDuration()
	{
		StartRun();
		_player.Fire();
		_skills.DoubleGun.UseSkill();
		Gun copy = _skills.DoubleGun.CopyGun;
		Assert.Equal(Gun.EState.Firing, copy.State);   // cast while already shooting
		_player.StopFire();
		Assert.Equal(Gun.EState.Idle, copy.State);
		_player.Fire();
		Assert.Equal(Gun.EState.Firing, copy.State);
		_skills.AttUp.UseSkill();
		Assert.Equal(0.5f, _player.GunPackage.GetAttUpPercent());

		Engine.Run(_skills.DoubleGun.Duration + 0.05f);
		Assert.Null(_skills.DoubleGun.CopyGun);
		Assert.True(copy == null);
		Assert.Equal(Skill.EState.CD, _skills.DoubleGun.State);
		Assert.Equal(0f, _player.GunPackage.GetAttUpPercent());
		NoErrors();
	}

	[Fact]
	public void TheShadowGunsBotFacesWhereTheLightIsTurned()
	{
		GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
		BootToMenu();
		Program.UseFloatingStick();
		Program.StartArcade();
		// a drag to the right turns the light to the right
		AdvancedFloatingJoystick stick = UICanvas.Instance.PanelGamePlay.FloatJoysticks[0].GetComponent<AdvancedFloatingJoystick>();
		stick.OnPointerDown(new PointerEventData { position = new Vector2(200f, 200f) });
		stick.OnDrag(new PointerEventData { position = new Vector2(260f, 200f) });
		stick.OnPointerUp(new PointerEventData { position = new Vector2(260f, 200f) });
		Engine.Run(0.5f);

		SkillShadowGun shadowGun = GamePlayCtrl.Instance.Player.SkillPackage.ShadowGun;
		shadowGun.UseSkill();
		Transform bot = shadowGun.CopyGun.transform.parent.GetComponentInChildren<ShadowBot>().transform;
		Assert.Equal(1f, bot.up.x, 3);
		Assert.Equal(0f, bot.up.y, 3);
		NoErrors();
	}

	[Fact]
	public void AGameStartTunesTheSkillsOfTheOwnedUpgradedSkillItems()
	{
		SICircularSaw saw = new SICircularSaw();
		saw.Upgrade();
		saw.Upgrade();      // level 3: two levels past the first, 10% off the cooldown each
		new SIGodMode().SetUnlocked();
		new SIGodMode().Upgrade();
		new SIDoubleGun().Upgrade();    // upgraded but not owned: left as it is
		List<string> owned = SkillItemMgr.GetAllSkillItem(true).ConvertAll(si => si.GetType().Name);
		Assert.Equal(new[] { "SIFlashLight", "SICircularSaw", "SIFastShooting", "SIGodMode", "SIWebGun", "SIElectricFence" }, owned);
		StartRun();

		Assert.Equal(4f, _skills.CircularSaw.CDTimeSec, 3);
		Assert.Equal(3.3f, _skills.GodMode.Duration, 3);
		Assert.Equal(5f, _skills.DoubleGun.Duration);
		Assert.Equal(1f, _skills.FlashLight.LightStayDuration);     // owned, not upgraded
		NoErrors();
	}
}
