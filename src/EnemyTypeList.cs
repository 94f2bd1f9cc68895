using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敌种类型清单: one row per enemy wrap prefab with the timings the level generators plan waves
/// with. InitDatabase indexes the rows by the wrap's GameObject name, the name the pick confs use.
/// </summary>
public class EnemyTypeList : MonoBehaviour
{
	[System.Serializable]
	public class EnemyRuntimeData
	{
		public EnemyWrapBase EnemyWrap;

		/// <summary>
		/// 出生后原地不动的时间: seconds from spawn until the enemy starts to act.
		/// </summary>
		public float NoActDuration;

		/// <summary>
		/// Seconds from starting to act until it reaches the player.
		/// </summary>
		public float TouchPlayerDuration = 5f;

		/// <summary>
		/// Filled by InitDatabase from EnemyWrap.
		/// </summary>
		public string WrapGOName;
		protected int _hpMax;

		public void InitFromWrap()
		{
			WrapGOName = EnemyWrap.gameObject.name;
			_hpMax = EnemyWrap.GetComponentInChildren<Enemy>(true).HPMax;
		}

		/// <summary>
		/// How long the enemy lasts against guessDps damage a second: 1000 HP at 400 gives 2.5 s.
		/// </summary>
		public float GetDeathDuration(float guessDps)
		{
			return _hpMax / guessDps;
		}

		/// <summary>
		/// The wait before acting does not depend on the damage taken, so guessDps is not used.
		/// </summary>
		public float GetNoActDuration(float guessDps)
		{
			return NoActDuration;
		}
	}

	public EnemyRuntimeData[] EnemyTypes;

	protected Dictionary<string, EnemyRuntimeData> _dataDict = new Dictionary<string, EnemyRuntimeData>();

	public void InitDatabase()
	{
		_dataDict.Clear();
		for (int i = 0; i < EnemyTypes.Length; i++)
		{
			EnemyTypes[i].InitFromWrap();
			_dataDict[EnemyTypes[i].WrapGOName] = EnemyTypes[i];
		}
	}

	/// <summary>
	/// Null for a wrap name with no row.
	/// </summary>
	public EnemyRuntimeData GetRuntimeDataByWrapName(string wrapGOName)
	{
		EnemyRuntimeData data = null;
		_dataDict.TryGetValue(wrapGOName, out data);
		return data;
	}
}
