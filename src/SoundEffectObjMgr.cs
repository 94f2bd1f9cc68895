/*
 * Central registry of sound controllers assigned in the inspector. Gun sounds are
 * GunSoundEffectCtrl fields and all other sounds are CommSoundFXCtrl fields. Callers pass a string
 * key; GetGunSoundEffectCtrl and GetCommonSoundEffectCtrl map keys to fields through switch
 * statements, and the Play methods look up a controller and forward to it. A separate path,
 * PlayCommonSoundEffectFullName, skips the switches and walks the child hierarchy by a dotted
 * name. Adding a switch-based sound needs both a field and a matching case, with the key spelled
 * exactly as callers spell it.
 */
using UnityEngine;

public class SoundEffectObjMgr : MonoBehaviour {
	/// <summary>
	/// Gun shot controllers, reachable only through GetGunSoundEffectCtrl. If a field is left
	/// unassigned, the lookup yields nothing to play, so PlayGunShotSound skips that gun without
	/// any message.
	/// </summary>
	public GunSoundEffectCtrl RifleSE;
	public GunSoundEffectCtrl UziGunSE;
	public GunSoundEffectCtrl MachineGunSE;
	public GunSoundEffectCtrl ShotGunSE;
	public GunSoundEffectCtrl SniperGunSE;
	public GunSoundEffectCtrl AssaultRifleGunSE;
	public GunSoundEffectCtrl MineBombGunSE;
	public GunSoundEffectCtrl MineBombTriggerGunSE;
	public GunSoundEffectCtrl ZumaTriggerGunSE;
	public GunSoundEffectCtrl LaserGunSE;
	public GunSoundEffectCtrl HammerGunSE;
	public GunSoundEffectCtrl FlameGunSE;
	public GunSoundEffectCtrl BazukaGunSE;
	public GunSoundEffectCtrl BazukaTriggerGunSE;
	public GunSoundEffectCtrl LaserMachineGunSE;
	public GunSoundEffectCtrl LaserAssaultRifleGunSE;
	public GunSoundEffectCtrl LaserCannonGunSE;
	public GunSoundEffectCtrl TriBladeGunSE;
	public GunSoundEffectCtrl CrossbowSE;
	public GunSoundEffectCtrl TriCrossbowSE;
	public GunSoundEffectCtrl SuperHeavyMachinegunSE;
	public GunSoundEffectCtrl SoulExplosionTriggerGunSE;
	public GunSoundEffectCtrl LightningBallSE;
	public GunSoundEffectCtrl MacheteNearSE;
	public GunSoundEffectCtrl SwordSlashGunSE;
	public GunSoundEffectCtrl DrillGunSE;
	public GunSoundEffectCtrl ElectricFenceGunSE;
	public GunSoundEffectCtrl GrenadeGunSE;
	public GunSoundEffectCtrl GrenadeTriggerGunSE;

	/// <summary>
	/// Non-gun controllers from here to the end of the field list. Each one is returned by
	/// GetCommonSoundEffectCtrl under a key equal to its field name without the SE suffix, so the
	/// field and its case must be renamed together.
	/// </summary>
	public CommSoundFXCtrl HitOnBodyFleshSE;
	public CommSoundFXCtrl HitOnDirtSE;
	public CommSoundFXCtrl HitOnGrassSE;
	public CommSoundFXCtrl HitOnBodyShellSE;
	public CommSoundFXCtrl HitToDieSE;
	public CommSoundFXCtrl HitOnWetSE;
	public CommSoundFXCtrl HitOnGlassSE;
	public CommSoundFXCtrl HitOnMetalSE;
	public CommSoundFXCtrl FlameHitOnBodySE;
	public CommSoundFXCtrl ExplosionBigSE;
	
	public CommSoundFXCtrl SkillFlashLightSE;
	public CommSoundFXCtrl SkillSelfProtectSE;
	public CommSoundFXCtrl SkillCircularSawSE;
	public CommSoundFXCtrl SkillAlugenSE;
	public CommSoundFXCtrl SkillGodModeSE;
	public CommSoundFXCtrl SkillLaserCannonSE;
	public CommSoundFXCtrl SkillLightningBallBigSE;
	public CommSoundFXCtrl SkillTrapHitSE;
	public CommSoundFXCtrl SkillShockWaveSE;
	public CommSoundFXCtrl BigRoundExplosionSE;

	public CommSoundFXCtrl Enemy006GrowlSE;
	public CommSoundFXCtrl Enemy010LaughSE;
	public CommSoundFXCtrl Enemy016RoarSE;
	public CommSoundFXCtrl Enemy009WoooSE;
	public CommSoundFXCtrl Enemy024HurtSE;
	public CommSoundFXCtrl Enemy024AttackSE;
	public CommSoundFXCtrl Enemy024DeadSE;
	public CommSoundFXCtrl Enemy027GrowlSE;
	public CommSoundFXCtrl Enemy032WoooSE;
	public CommSoundFXCtrl Enemy037ComeOutSE;
	public CommSoundFXCtrl Enemy040FlySE;
	public CommSoundFXCtrl Enemy044EnterSE;
	public CommSoundFXCtrl Enemy044DeadSE;
	public CommSoundFXCtrl EnemyPunkMissileLaunchSE;
	public CommSoundFXCtrl EnemyPunkMissileDeadSE;

	public CommSoundFXCtrl BossLizardEnterSE;
	public CommSoundFXCtrl BossLizardHurtSE;
	public CommSoundFXCtrl BossLizardCircleSE;
	public CommSoundFXCtrl BossLizardDeathSE;
	
	public CommSoundFXCtrl BossWolfKingEnterSE;
	public CommSoundFXCtrl BossWolfKingDashSE;
	public CommSoundFXCtrl BossWolfKingDeadSE;
	public CommSoundFXCtrl BossWolfKingSummonSE;
	public CommSoundFXCtrl BossWolfKingHitBadSE;
	public CommSoundFXCtrl BossWolfKingStepSE;
	public CommSoundFXCtrl BossWolfKingJumpSE;
	public CommSoundFXCtrl BossWolfKingCircleRunSE;

	public CommSoundFXCtrl BossMillipedeEnterSE;
	public CommSoundFXCtrl BossMillipedeFocusSE;
	public CommSoundFXCtrl BossMillipedeAttackReleaseSE;
	public CommSoundFXCtrl BossMillipedeHurtSE;
	public CommSoundFXCtrl BossMillipedeTiredSE;
	public CommSoundFXCtrl BossMillipedeDeathSE;

	public CommSoundFXCtrl BossPunkEnterSE;
	public CommSoundFXCtrl BossPunkDeadSE;
	public CommSoundFXCtrl BossPunkStateChangeSE;
	public CommSoundFXCtrl BossPunkBadDamagedSE;
	public CommSoundFXCtrl BossPunkConMissileSE;
	public CommSoundFXCtrl BossPunkDrillSE;
	public CommSoundFXCtrl BossPunkDrillAttackEFSE;
	public CommSoundFXCtrl BossPunkSummonSE;
	public CommSoundFXCtrl BossPunkLaserProtectSE;
	public CommSoundFXCtrl BossPunkPlayerHitNormalSE;
	public CommSoundFXCtrl BossPunkPlayerHitTwoSE;
	public CommSoundFXCtrl BossPunkPlayerHitThreeSE;
	public CommSoundFXCtrl BossPunkPlayerHitLastHPSE;
	public CommSoundFXCtrl BossPunkPlayerHitDeadSE;

	public CommSoundFXCtrl SekiroDartSE;
	public CommSoundFXCtrl SekiroDashStartSE;
	public CommSoundFXCtrl SekiroFSSE;
	public CommSoundFXCtrl SekiroNearAttackStartSE;
	public CommSoundFXCtrl SekiroNearAttackDoingSE;
	public CommSoundFXCtrl SekiroPaperSE;
	public CommSoundFXCtrl SekiroWoodSE;

	public CommSoundFXCtrl ChestStepSE;
	public CommSoundFXCtrl ChestFireSE;
	public CommSoundFXCtrl ChestDeadSE;

	public CommSoundFXCtrl Enemy014StoneBreakSE;
	public CommSoundFXCtrl Enemy015StoneBreakBigSE;
	public CommSoundFXCtrl Enemy024StoneBreakMidSE;
	public CommSoundFXCtrl Enemy033GlassBrokenSE;
	public CommSoundFXCtrl Enemy037ComeOutStoneSE;
	public CommSoundFXCtrl Enemy039BrokenSE;
	public CommSoundFXCtrl Enemy041RockFallSE;

	public CommSoundFXCtrl BigStepsSE;

	public CommSoundFXCtrl PlayerGunSwitchSE;
	public CommSoundFXCtrl PlayerAlertBeepSE;
	

	/// <summary>
	/// Maps a gun key to its controller. Keys don't always equal the field name: "RifleGun" returns
	/// RifleSE, and Crossbow, TriCrossbow, SuperHeavyMachinegun, LightningBall and MacheteNear are
	/// the keys without a Gun suffix. Matching is exact and case-sensitive, so "riflegun" falls
	/// through to null. A null name also falls through, because a C# string switch on null matches
	/// no case.
	/// </summary>
	public GunSoundEffectCtrl GetGunSoundEffectCtrl(string name)
	{
		switch(name)
		{
		case "RifleGun":
			return RifleSE;
		case "UziGun":
			return UziGunSE;
		case "MachineGun":
			return MachineGunSE;
		case "ShotGun":
			return ShotGunSE;
		case "SniperGun":
			return SniperGunSE;
		case "AssaultRifleGun":
			return AssaultRifleGunSE;
		// These two keys share one controller, so both guns play the same shot sound.
		case "MineBombGun":
		case "TrapGun":
			return MineBombGunSE;
		// Both trigger-gun keys return the mine bomb trigger controller.
		case "MineBombTriggerGun":
		case "ZumaTriggerGun":
			return MineBombTriggerGunSE;
		case "LaserGun":
			return LaserGunSE;
		case "HammerGun":
			return HammerGunSE;
		case "FlameGun":
			return FlameGunSE;
		case "BazukaGun":
			return BazukaGunSE;
		case "BazukaTriggerGun":
			return BazukaTriggerGunSE;
		case "LaserMachineGun":
			return LaserMachineGunSE;
		case "LaserAssaultRifleGun":
			return LaserAssaultRifleGunSE;
		case "LaserCannonGun":
			return LaserCannonGunSE;
		case "TriBladeGun":
			return TriBladeGunSE;
		case "Crossbow":
			return CrossbowSE;
		case "TriCrossbow":
			return TriCrossbowSE;
		case "SuperHeavyMachinegun":
			return SuperHeavyMachinegunSE;
		case "SoulExplosionTriggerGun":
			return SoulExplosionTriggerGunSE;
		case "LightningBall":
			return LightningBallSE;
		case "MacheteNear":
			return MacheteNearSE;
		case "SwordSlashGun":
			return SwordSlashGunSE;
		case "DrillGun":
			return DrillGunSE;
		case "ElectricFenceGun":
			return ElectricFenceGunSE;
		case "GrenadeGun":
			return GrenadeGunSE;
		case "GrenadeTriggerGun":
			return GrenadeTriggerGunSE;
		}
		// Unknown keys end here; every caller must handle a null result.
		return null;
	}

	/// <summary>
	/// Looks up the gun controller and passes isFirstShot through to PlayShotSound unchanged.
	/// </summary>
	public void PlayGunShotSound(string name, bool isFirstShot = false)
	{
		GunSoundEffectCtrl gunSE = GetGunSoundEffectCtrl(name);
		// An unknown gun key returns quietly with no log, unlike the common-sound methods, so a
		// misspelt key gives silence rather than an error.
		if(gunSE == null)
			return;
		gunSE.PlayShotSound(isFirstShot);
	}

	/// <summary>
	/// Maps a common sound key to its controller. Each key is the field name minus SE; for example,
	/// "BossWolfKingDash" returns BossWolfKingDashSE. Each key appears once, so the order of the
	/// cases doesn't change any result.
	/// </summary>
	public CommSoundFXCtrl GetCommonSoundEffectCtrl(string name)
	{
		switch (name) {
		case "HitOnBodyFlesh":
			return HitOnBodyFleshSE;
		case "HitOnDirt":
			return HitOnDirtSE;
		case "HitOnGrass":
			return HitOnGrassSE;
		case "HitOnBodyShell":
			return HitOnBodyShellSE;
		case "HitToDie":
			return HitToDieSE;
		case "HitOnWet":
			return HitOnWetSE;
		case "HitOnGlass":
			return HitOnGlassSE;
		case "HitOnMetal":
			return HitOnMetalSE;
		case "FlameHitOnBody":
			return FlameHitOnBodySE;
		case "ExplosionBig":
			return ExplosionBigSE;
		case "SkillFlashLight":
			return SkillFlashLightSE;
		case "SkillSelfProtect":
			return SkillSelfProtectSE;
		case "SkillCircularSaw":
			return SkillCircularSawSE;
		case "SkillAlugen":
			return SkillAlugenSE;
		case "SkillGodMode":
			return SkillGodModeSE;
		// SkillLaserCannon.RunSkillEffect passes this literal, so renaming the key means changing
		// that call too.
		case "SkillLaserCannon":
			return SkillLaserCannonSE;
		// LightningBallBullet plays this key when it switches to its big form.
		case "SkillLightningBallBig":
			return SkillLightningBallBigSE;
		// TrapBullet plays this key with useClone true when it dies.
		case "SkillTrapHit":
			return SkillTrapHitSE;
		case "SkillShockWave":
			return SkillShockWaveSE;
		case "BigRoundExplosion":
			return BigRoundExplosionSE;
		case "Enemy006Growl":
			return Enemy006GrowlSE;
		case "Enemy010Laugh":
			return Enemy010LaughSE;
		case "Enemy016Roar":
			return Enemy016RoarSE;
		case "Enemy009Wooo":
			return Enemy009WoooSE;
		case "Enemy024Hurt":
			return Enemy024HurtSE;
		case "Enemy024Dead":
			return Enemy024DeadSE;
		case "Enemy024Attack":
			return Enemy024AttackSE;
		case "Enemy027Growl":
			return Enemy027GrowlSE;
		case "Enemy032Wooo":
			return Enemy032WoooSE;
		case "Enemy037ComeOut":
			return Enemy037ComeOutSE;
		case "Enemy040Fly":
			return Enemy040FlySE;
		case "Enemy044Enter":
			return Enemy044EnterSE;
		case "Enemy044Dead":
			return Enemy044DeadSE;
		case "EnemyPunkMissileLaunch":
			return EnemyPunkMissileLaunchSE;
		case "EnemyPunkMissileDead":
			return EnemyPunkMissileDeadSE;
		case "BossLizardEnter":
			return BossLizardEnterSE;
		case "BossLizardHurt":
			return BossLizardHurtSE;
		case "BossLizardCircle":
			return BossLizardCircleSE;
		case "BossLizardDeath":
			return BossLizardDeathSE;
		case "BossWolfKingEnter":
			return BossWolfKingEnterSE;
		case "BossWolfKingDash":
			return BossWolfKingDashSE;
		case "BossWolfKingDead":
			return BossWolfKingDeadSE;
		case "BossWolfKingSummon":
			return BossWolfKingSummonSE;
		case "BossWolfKingHitBad":
			return BossWolfKingHitBadSE;
		case "BossWolfKingStep":
			return BossWolfKingStepSE;
		case "BossWolfKingJump":
			return BossWolfKingJumpSE;
		case "BossWolfKingCircleRun":
			return BossWolfKingCircleRunSE;
		case "BossMillipedeEnter":
			return BossMillipedeEnterSE;
		case "BossMillipedeFocus":
			return BossMillipedeFocusSE;
		case "BossMillipedeAttackRelease":
			return BossMillipedeAttackReleaseSE;
		case "BossMillipedeHurt":
			return BossMillipedeHurtSE;
		case "BossMillipedeTired":
			return BossMillipedeTiredSE;
		case "BossMillipedeDeath":
			return BossMillipedeDeathSE;
		case "BossPunkEnter":
			return BossPunkEnterSE;
		case "BossPunkDead":
			return BossPunkDeadSE;
		case "BossPunkStateChange":
			return BossPunkStateChangeSE;
		case "BossPunkBadDamaged":
			return BossPunkBadDamagedSE;
		case "BossPunkConMissile":
			return BossPunkConMissileSE;
		case "BossPunkDrill":
			return BossPunkDrillSE;
		case "BossPunkDrillAttackEF":
			return BossPunkDrillAttackEFSE;
		case "BossPunkSummon":
			return BossPunkSummonSE;
		case "BossPunkLaserProtect":
			return BossPunkLaserProtectSE;
		case "BossPunkPlayerHitNormal":
			return BossPunkPlayerHitNormalSE;
		case "BossPunkPlayerHitTwo":
			return BossPunkPlayerHitTwoSE;
		case "BossPunkPlayerHitThree":
			return BossPunkPlayerHitThreeSE;
		case "BossPunkPlayerHitLastHP":
			return BossPunkPlayerHitLastHPSE;
		case "BossPunkPlayerHitDead":
			return BossPunkPlayerHitDeadSE;
		case "SekiroDart":
			return SekiroDartSE;
		case "SekiroDashStart":
			return SekiroDashStartSE;
		case "SekiroFS":
			return SekiroFSSE;
		case "SekiroNearAttackStart":
			return SekiroNearAttackStartSE;
		case "SekiroNearAttackDoing":
			return SekiroNearAttackDoingSE;
		case "SekiroPaper":
			return SekiroPaperSE;
		case "SekiroWood":
			return SekiroWoodSE;
		case "ChestStep":
			return ChestStepSE;
		case "ChestFire":
			return ChestFireSE;
		case "ChestDead":
			return ChestDeadSE;
		case "Enemy014StoneBreak":
			return Enemy014StoneBreakSE;
		case "Enemy015StoneBreakBig":
			return Enemy015StoneBreakBigSE;
		case "Enemy024StoneBreakMid":
			return Enemy024StoneBreakMidSE;
		case "Enemy033GlassBroken":
			return Enemy033GlassBrokenSE;
		case "Enemy037ComeOutStone":
			return Enemy037ComeOutStoneSE;
		case "Enemy039Broken":
			return Enemy039BrokenSE;
		case "Enemy041RockFall":
			return Enemy041RockFallSE;
		case "BigSteps":
			return BigStepsSE;
		case "PlayerGunSwitch":
			return PlayerGunSwitchSE;
		case "PlayerAlertBeep":
			return PlayerAlertBeepSE;
		}
		// Unmatched or null keys return null; both Play methods below log that as an error naming
		// the key.
		return null;
	}

	/// <summary>
	/// Passes useClone through to PlaySound unchanged; TrapBullet, for example, passes true. A
	/// missing key logs an error with the key and plays nothing.
	/// </summary>
	public void PlayCommonSoundEffect(string name, bool useClone = false)
	{
		CommSoundFXCtrl commSE = GetCommonSoundEffectCtrl(name);
		if(commSE == null)
		{
			Debug.LogError("can not get CommSoundFXCtrl:" + name);
			return;
		}
		commSE.PlaySound(useClone);
	}

	/// <summary>
	/// Uses the same lookup and error logging as PlayCommonSoundEffect but always calls
	/// PlaySound(false). This method sets no loop option itself, and it behaves like
	/// PlayCommonSoundEffect(name) with the default useClone.
	/// </summary>
	public void PlayCommonLoopSoundEffect(string name)
	{
		CommSoundFXCtrl commSE = GetCommonSoundEffectCtrl(name);
		if(commSE == null)
		{
			Debug.LogError("can not get CommSoundFXCtrl:" + name);
			return;
		}
		commSE.PlaySound(false);
	}

	/// <summary>
	/// Resolves a dotted path of child names below this object, one level per segment. For
	/// "Boss.Roar" it finds child "Boss", then that child's child "Roar", then uses the
	/// CommSoundFXCtrl on that last transform. This bypasses both switches, so any controller
	/// placed in the hierarchy can be played without a dedicated field.
	/// </summary>
	public void PlayCommonSoundEffectFullName(string fullname, bool useClone = false)
	{
		string[] pathParts = fullname.Split('.');
		if(pathParts.Length == 0)
			return ;
		Transform current = this.transform;
		for(int i = 0; i < pathParts.Length; i++)
		{
			// Transform.Find searches from the current transform, so the dotted path must name
			// each level in order. The first segment not found logs an error and stops before
			// anything plays.
			Transform child = current.Find(pathParts[i]);
			if(child == null)
			{
				Debug.LogError ("can not find sound to play");
				return;
			}
			current = child;
		}
		// The path can resolve to a transform that has no CommSoundFXCtrl; that case is handled
		// separately below.
		CommSoundFXCtrl commSE = current.GetComponent<CommSoundFXCtrl>();
		if(commSE == null)
		{
			Debug.LogError ("can not get CommSoundFXCtrl:" + this.name);
			return;
		}
		commSE.PlaySound(useClone);
	}
}
