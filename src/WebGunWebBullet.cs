/*
 * Web bullet that reads its durations from the player's WebGun skill on each call. StartWebOpen
 * re-enables its collider, sets the hold time, plays WebOpen and schedules OnDead.
 */
using UnityEngine;

public class WebGunWebBullet : Bullet {

	public float GetWebDuration()
	{
		return GamePlayCtrl.Instance.Player.SkillPackage.WebGun.GetWebDuration();
	}

	public float GetHoldDuration()
	{
		return GamePlayCtrl.Instance.Player.SkillPackage.WebGun.GetHoldDuration();
	}

	public void StartWebOpen()
	{
		ResumeCollider();
		BForce.ResumeSec = GetHoldDuration();
		SAnimator.PlayAnimByName("WebOpen");
		Invoke("OnDead", GetWebDuration());
	}
}
