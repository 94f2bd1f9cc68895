/*
 * Skill that runs in two timed phases. First a focus phase shows the load line and the focus
 * effect, aimed where the light sector's shoot point was when the skill started. Then LauchLaser
 * enables the gun and fires until OnSkillEffectFinish stops it. Awake hides all three objects so
 * nothing shows before the first cast.
 */
using UnityEngine;

public class SkillLaserCannon : Skill {
	public Gun TheGun;
	public GameObject FocusPE;
	public Transform TempShootAtPoint;
	public GameObject TempLoadLine;
	public float FocusDuration = 1.2f;
	public float BulletDuration = 1.3f;
	public void Awake()
	{
		TempLoadLine.SetActive(false);
		FocusPE.SetActive(false);
		TheGun.gameObject.SetActive(false);
	}

	public float GetFocusDuration()
	{
		return FocusDuration;
	}

	public float GetBulletDuration()
	{
		return BulletDuration;
	}

	public override void RunSkillEffect ()
	{
		TempLoadLine.SetActive(true);
		FocusPE.SetActive(true);
		// The gun stays hidden through the focus phase; LauchLaser turns it on.
		TheGun.gameObject.SetActive(false);
		// The gun targets this separate transform, not ShootAtPoint itself, so later moves of
		// ShootAtPoint don't change the aim.
		TempShootAtPoint.position = GamePlayCtrl.Instance.LightSector.ShootAtPoint.position;
		TheGun.ShootTarget = TempShootAtPoint;
		TempLoadLine.transform.rotation = GamePlayCtrl.Instance.LightSector.transform.rotation;
		// Invoke uses string method names, so these must match exactly, including the spelling
		// LauchLaser.
		Invoke("LauchLaser", GetFocusDuration());
		// With the defaults, the laser fires at 1.2 s and stops at 1.2+1.3=2.5 s, so it fires for
		// BulletDuration.
		Invoke("OnSkillEffectFinish", GetFocusDuration() + GetBulletDuration());
		GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillLaserCannon");
	}

	public void LauchLaser()
	{
		TempLoadLine.SetActive(false);
		FocusPE.SetActive(false);
		TheGun.gameObject.SetActive(true);
		TheGun.Fire();
	}

	public override void OnSkillEffectFinish ()
	{
		FocusPE.SetActive(false);
		TheGun.StopFire();
		TheGun.gameObject.SetActive(false);
		base.OnSkillEffectFinish ();
	}

}
