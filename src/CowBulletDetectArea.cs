/*
 * Trigger area that tells its Owner cow whenever a collider carrying a Bullet component enters.
 */
using UnityEngine;

public class CowBulletDetectArea : BulletDetectArea {
	public EnemyCow Owner;
	protected void OnTriggerEnter2D(Collider2D collision)
	{
		Bullet bt = collision.GetComponent<Bullet>();
		if(bt != null)
		{
			Owner.OnBulletInDetectArea();
		}
	}
}
