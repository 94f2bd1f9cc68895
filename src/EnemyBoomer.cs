/*
 * On death the enemy spawns a named explosion bullet at its position with ExplosionAtt damage and
 * shakes the main camera.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyBoomer : Enemy
{
	public int ExplosionAtt = 1000;

	public float CameraShakeDuration = 0.3f;

	public float CameraShakeStrenth = 0.3f;

	public string BommerBulletName = "BoomerExplosionBullet";

	public override void OnDead(Bullet bullet)
	{
		base.OnDead(bullet);
		// The bullet is placed under BulletRuntimeParent and gets its position and damage after
		// base.OnDead has run.
		Bullet explosionBullet = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBulletByName(this.BommerBulletName, MonoSingleton<GamePlayCtrl>.Instance.BulletRuntimeParent);
		explosionBullet.transform.position = transform.position;
		explosionBullet.Att = this.ExplosionAtt;
		Camera.main.DOShakePosition(this.CameraShakeDuration, this.CameraShakeStrenth, 10, 90f, true);
	}
}
