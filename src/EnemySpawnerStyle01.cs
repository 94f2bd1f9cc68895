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
			GameObject gameObject = new GameObject("PlayRuntimeParent");
			gameObject.transform.SetParent(base.transform);
			PlayRuntimeParent = gameObject.transform;
		}
		// 500 enemies are pooled and placed up front at random angles. Each is pushed outward by
		// up to 40 units.
		SpawnAll(40f, 500);
	}

	public void SpawnAll(float additionYRange, int totalAmount)
	{
		for (int i = 0; i < totalAmount; i++)
		{
			Transform transform = Fetch(PlayRuntimeParent);
			int num = RandomUtil.RandomIdx(360);
			transform.Rotate(new Vector3(0f, 0f, num));
			EnemyWrapBase component = transform.GetComponent<EnemyWrapBase>();
			if (!(component != null))
			{
				continue;
			}
			if (additionYRange > 0f)
			{
				Vector3 localPosition = component.TheEnemy.transform.localPosition;
				// Random.Range with floats includes both ends, so the offset falls in [y, y +
				// additionYRange].
				component.TheEnemy.transform.localPosition = new Vector3(localPosition.x, Random.Range(localPosition.y, localPosition.y + additionYRange), localPosition.z);
			}
			component.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
			component.TheEnemy.SR.sortingOrder = component.TheEnemy.Idx;
			_idx++;
		}
	}
}
