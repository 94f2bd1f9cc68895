/*
 * Bullet that dies on its first hit and then fires a secondary gun, named by TriggerGunFullName,
 * from its own position with its own Att and Speed. RunTrigger is public and virtual, so
 * TimerTriggerBullet can also fire it from a timer without a hit.
 */
using UnityEngine;

public class TriggerBullet : Bullet {
	public string TriggerGunFullName;
	public string TriggerBulletFullName;
	public bool UseRelPosition;

	public Transform TriggerShootTarget;
	protected GameObject _currHitThing;
	public override int GetAtt ()
	{
		return 10;
	}

	public override void OnBeHit (GameObject hitThing, int damage = 1, int attDecrese = 0)
	{
		// HP is zeroed before base.OnBeHit runs, so the base handler sees the hit with no HP left.
		_runtimeHP = 0;
		base.OnBeHit (hitThing, damage, attDecrese);
		// Stored after the base call so RunTrigger can offset the launch point toward what was
		// hit.
		_currHitThing = hitThing;
		RunTrigger();
	}
	

	public virtual void RunTrigger()
	{
		// A null or empty gun name skips the trigger entirely.
		if(!string.IsNullOrEmpty(TriggerGunFullName))
		{
			Gun tGun = GamePlayCtrl.Instance.PlayObjMgr.GetGunByFullName(TriggerGunFullName, GamePlayCtrl.Instance.BulletRuntimeParent);
			tGun.transform.position = this.transform.position;
			tGun.Att = this.Att;
			tGun.LaunchSpeed = this.Speed;
			tGun.BulletLauchStartPoint = this.transform.position;
			if(UseRelPosition && _currHitThing != null)
			{
				Vector3 relVec = _currHitThing.transform.position - this.transform.position;
				// Moves the start point 30% of the way toward the hit object in x and y and drops
				// z. For example, bullet at (0,0) and target at (10,5) gives (3,1.5).
				relVec = new Vector3(relVec.x * 0.3f, relVec.y * 0.3f, 0);
				tGun.BulletLauchStartPoint = this.transform.position + relVec;
			}
			if(TriggerShootTarget != null)
			{
				tGun.ShootTarget = TriggerShootTarget;
			}
			else
			{
				// With no explicit target, the gun aims at this bullet's own transform.
				tGun.ShootTarget = this.transform;
			}
			tGun.Fire();
		}
	}
}
