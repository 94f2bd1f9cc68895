/*
 * Bullet subclass whose OnDead override only calls the base Bullet behaviour.
 */
using UnityEngine;

public class SpikedTrapBullet : Bullet {
	public override void OnDead ()
	{
		base.OnDead ();
	}
}
