/*
 * Skill that enables its gun, aims it at the light sector's shoot point, fires, and stops and
 * hides the gun shortly after. WebGunWebBullet reads its duration getters.
 */
using UnityEngine;

public class SkillWebGun : Skill {
	public Gun TheGun;
	
	public float WebDuration = 0.6f;
	public float HoldDuration = 1.2f;
	
	public float GetWebDuration()
	{
		return WebDuration;
	}

	public float GetHoldDuration()
	{
		return HoldDuration;
	}
	
	public override void RunSkillEffect ()
	{
		TheGun.gameObject.SetActive(true);
		TheGun.ShootTarget = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
		TheGun.Fire();
		// This fixed 0.2 s is separate from WebDuration and HoldDuration, which only the web
		// bullets read.
		Invoke("OnSkillEffectFinish", 0.2f);
	}
	
	public override void OnSkillEffectFinish ()
	{
		TheGun.StopFire();
		TheGun.gameObject.SetActive(false);
		base.OnSkillEffectFinish ();
	}
}
