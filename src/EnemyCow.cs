/*
 * Enemy that takes forced bullet hits only from a bullet named "BulletProtect". When its detect
 * area reports a bullet, it turns its _wrap left or right at random with a DOTween rotation.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyCow : Enemy {
	public Tweener DodgeTW;
	
	public float NoDodgeLocalY = 3.5f;
	public float DodgeAngle = 60;
	public float DodgeDuration = 0.2f;
	public float StartShootY = 2.5f;


	protected override void OnBulletForceHitDo (Bullet bullet)
	{
		if(bullet.name == "BulletProtect")
		{
			base.OnBulletForceHitDo(bullet);
		}
	}

	public void OnBulletInDetectArea()
	{
		// Dodge only while alive and above NoDodgeLocalY; lower down the cow ignores incoming
		// bullets.
		if(!HasDead())
		if(transform.localPosition.y > NoDodgeLocalY)
		{
			float rel = 1;
			if(RandomUtil.RandomBool())
			{
				rel = -1;
			}
			if(_wrap == null)
				return;
			// The offset grows as the cow gets lower. For example, at y=4 with DodgeAngle 60:
			// 60+(6-4)*6=72 degrees, added or subtracted from the current z angle by rel.
			float finalAngle = _wrap.transform.localEulerAngles.z + (DodgeAngle + (6 - transform.localPosition.y) * 6) * rel;
			DodgeTW = _wrap.transform.DOLocalRotate(new Vector3(0, 0, finalAngle), DodgeDuration);
		}
	}
}
