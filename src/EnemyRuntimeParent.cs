/*
 * Tracks enemies parented under this transform, each either an Enemy directly or an EnemyWrapBase
 * holding TheEnemy. It answers whether all of them are dead and which one is nearest the world
 * origin. A separate NotCalculateParent holds objects that can be cleared in one call.
 */
using UnityEngine;

public class EnemyRuntimeParent : MonoBehaviour {

	public Transform NotCalculateParent;

	public void CleanAllNotCalculateThings() {
		foreach (Transform child in NotCalculateParent) {
			Destroy(child.gameObject);
		}
	}

	public bool HasAllDeadClear() {
		return (transform.childCount == 0);
	}

	/// <summary>
	/// Children with neither component are ignored, and a wrapper whose TheEnemy is null counts as
	/// dead.
	/// </summary>
	public bool HasAllDead() {
		if (HasAllDeadClear()) {
			return true;
		}
		bool isAllDead = true;
		for (int i = 0; i < transform.childCount; i++) {
			var child = transform.GetChild(i);
			var wrap = child.GetComponent<EnemyWrapBase>();
			if (wrap != null) {
				if (wrap.TheEnemy != null && !wrap.TheEnemy.HasDead()) {
					isAllDead = false;
				}
			}
			else {
				var enemy = child.GetComponent<Enemy>();
				if (enemy != null && !enemy.HasDead()) {
					isAllDead = false;
				}
			}
		}
		return isAllDead;
	}

	/// <summary>
	/// Distance is the enemy's distance from the world origin minus half its sprite height. Returns
	/// null when no child qualifies.
	/// </summary>
	public Enemy GetNearestEnemy(bool needAlive = false) {
		float nearestDistance = 99999;
		Enemy nearestEnemy = null;
		for (int i = 0; i < transform.childCount; i++) {
			var tf = transform.GetChild(i);
			Enemy enemy = tf.GetComponent<Enemy>();
			if (enemy == null) {
				var wrap = tf.GetComponent<EnemyWrapBase>();
				if (wrap != null) {
					enemy = wrap.TheEnemy;
				}
			}
			if (enemy == null)
				continue;
			if (needAlive && enemy.HasDead())
				continue;
			float distance = enemy.transform.position.magnitude - enemy.SR.sprite.bounds.size.y / 2f;
			if (distance < nearestDistance) {
				nearestDistance = distance;
				nearestEnemy = enemy;
			}
		}
		return nearestEnemy;
	}
}
