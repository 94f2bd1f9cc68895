/*
 * TriggerBullet that, each time it is enabled, waits GoBoomDuration and then goes off without
 * needing a hit.
 */
using UnityEngine;

public class TimerTriggerBullet : TriggerBullet {
	public float GoBoomDuration = 0.3f;

	protected override void OnEnable ()
	{
		base.OnEnable ();
		Invoke("Boom", GoBoomDuration);
	}

	/// <summary>
	/// OnDead runs first, then RunTrigger spawns and fires the trigger gun from this bullet's
	/// position.
	/// </summary>
	public void Boom()
	{
		OnDead();
		RunTrigger();
	}
}
