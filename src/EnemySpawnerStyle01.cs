/*
 * On Awake, ensures a parent object for live enemies, then takes 500 enemies from the pool at once
 * and gives each a random angle, a random upward offset of up to 40 units and its own sorting
 * order.
 */
using UnityEngine;

public class EnemySpawnerStyle01 : GamePlayObjPool
{
	public Transform PlayRuntimeParent;

	private int _idx;

	protected override void Awake()
	{
		base.Awake();
		if (PlayRuntimeParent == null)
		{
			GameObject runtimeParentObj = new GameObject("PlayRuntimeParent");
			runtimeParentObj.transform.SetParent(transform);
			PlayRuntimeParent = runtimeParentObj.transform;
		}
		SpawnAll(40f, 500);
	}

	public void SpawnAll(float additionYRange, int totalAmount)
	{
		for (int i = 0; i < totalAmount; i++)
		{
			Transform enemyWrapTrans = Fetch(PlayRuntimeParent);
			int angle = RandomUtil.RandomIdx(360);
			enemyWrapTrans.Rotate(new Vector3(0f, 0f, angle));
			EnemyWrapBase wrap = enemyWrapTrans.GetComponent<EnemyWrapBase>();
			if (wrap == null)
			{
				continue;
			}
			if (additionYRange > 0f)
			{
				Vector3 localPosition = wrap.TheEnemy.transform.localPosition;
				// The random height is drawn between the enemy's current local y and 40 units
				// above it.
				wrap.TheEnemy.transform.localPosition = new Vector3(localPosition.x, Random.Range(localPosition.y, localPosition.y + additionYRange), localPosition.z);
			}
			wrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
			wrap.TheEnemy.SR.sortingOrder = wrap.TheEnemy.Idx;
			_idx++;
		}
	}
}
