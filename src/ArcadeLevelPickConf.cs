/*
 * Inspector configuration for generated arcade waves: a weighted enemy pool, the range of types to
 * pick, a difficulty and the assumed player DPS.
 */
using UnityEngine;

public class ArcadeLevelPickConf : MonoBehaviour
{
	[System.Serializable]
	public class EnemyPickRow
	{
		public EnemyWrapBase EnemyWrap;

		public int SpawnRandomWeightResult;

		public int RandomWeight = 1000;

		public int SpawnRandomWeightMin = 1000;

		public int SpawnRandomWeightMax = 1000;
	}

	public EnemyPickRow[] EnemyPool;

	public int Difficulty = 1;

	public int PickMinTypes = 1;

	public int PickMaxTypes = 6;

	public float GuessDPS = 400f;
}
