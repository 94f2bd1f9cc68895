/*
 * Each time the bullet is enabled, turns its collider on for a short window after an optional
 * delay, then disables collider and object unless UseAlwaysRun is set.
 */
using UnityEngine;


public class EnemyBullet : MonoBehaviour {
	public Enemy Owner;
	public Collider2D Cldr;
	public bool UseAlwaysRun;
	public float CldrValidDelay = 0f;
	public float CldrValidDuration = 0.02f;

	public void OnEnable() {
		if (CldrValidDelay > 0) {
			Cldr.enabled = false;
			Invoke("RunBullet", CldrValidDelay);
		} else {
			RunBullet();
		}
	}

	public void RunBullet() {
		Cldr.enabled = true;
		if (!UseAlwaysRun) {
			Invoke("Inactive", CldrValidDuration);
		}
	}

	public void Inactive() {
		Cldr.enabled = false;
		this.gameObject.SetActive(false);
	}
}
