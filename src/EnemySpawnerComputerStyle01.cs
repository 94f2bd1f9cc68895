/*
 * Spawns a precomputed list of enemies on a clock of 0.01 s ticks. InitSetFromLevelCtrl turns each
 * pick's BoxStartAt into a tick number, and StartSpawn then runs CheckAndSpawn every tick. That
 * method clones the enemy due at the current tick, may swap in its EX variant, and stops repeating
 * once every entry has spawned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EnemySpawnerComputerStyle01 : MonoBehaviour, IEnemySpawner
{
	public class SpawnPoint
	{
		public int SpawnAtFrame;

		public EnemyWrapBase WrapToClone;
	}

	public int SpawnCircleOffset;

	public int CurrentFrame;

	public int TotalFrame = 1;

	public int HasSpawnCount;

	public float SpawnDuration = 1f;

	public int SpawnCircleRange = 360;

	public bool WithDifferentiation = true;

	public Dictionary<int, SpawnPoint> SpawnPointDict = new Dictionary<int, SpawnPoint>();

	/// <summary>
	/// A null or empty list leaves the previous schedule and SpawnDuration unchanged.
	/// </summary>
	public void InitSetFromLevelCtrl(List<ArcadeLevelCtrl.ComputerEnemyPick> pickedList)
	{
		if (pickedList != null && pickedList.Count != 0)
		{
			SpawnPointDict = new Dictionary<int, SpawnPoint>();
			SpawnDuration = pickedList[pickedList.Count - 1].TimeStartAt;
			for (int i = 0; i < pickedList.Count; i++)
			{
				SpawnPoint spawnPoint = new SpawnPoint();
				// One tick is 0.01 s, so a BoxStartAt of 1.234 s becomes tick 123. A second enemy
				// at 1.231 s also rounds to 123, finds that tick taken and moves to 124.
				spawnPoint.SpawnAtFrame = (int)System.Math.Round(pickedList[i].BoxStartAt * 100f);
				spawnPoint.WrapToClone = pickedList[i].PickRow.EnemyWrap;
				while (SpawnPointDict.ContainsKey(spawnPoint.SpawnAtFrame))
				{
					spawnPoint.SpawnAtFrame++;
				}
				SpawnPointDict.Add(spawnPoint.SpawnAtFrame, spawnPoint);
			}
		}
	}

	public void StartSpawn()
	{
		CurrentFrame = 0;
		HasSpawnCount = 0;
		// CurrentFrame and HasSpawnCount are reset first, so a restart replays the schedule from
		// tick zero.
		InvokeRepeating("CheckAndSpawn", 0f, 0.01f);
	}

	public void CheckAndSpawn()
	{
		if (SpawnPointDict.ContainsKey(CurrentFrame))
		{
			EnemyWrapBase enemyWrapBase = SpawnPointDict[CurrentFrame].WrapToClone;
			// On Hard arcade the EX variant replaces the enemy with odds of EXPercent plus 3 per
			// level above 1. For example, EXPercent 10 at level 5 passes when the roll is below
			// 22.
			if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard && enemyWrapBase.EXOne != null && enemyWrapBase.EXPercent > 0 && RandomUtil.RandomIdx(100) < enemyWrapBase.EXPercent + (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber - 1) * 3)
			{
				enemyWrapBase = enemyWrapBase.EXOne;
			}
			// Endless mode uses the same swap from level 8, adding 3 per level above 8. The named
			// eye monster is exempt while the illumination is Flare.
			if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber >= 8 && enemyWrapBase.EXOne != null && enemyWrapBase.EXPercent > 0 && (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination != EndlessLevelModeCtrl.EIllumination.Flare || !(enemyWrapBase.name == "Enemy019_wrap_EyeMonster")) && RandomUtil.RandomIdx(100) < enemyWrapBase.EXPercent + (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber - 8) * 3)
			{
				enemyWrapBase = enemyWrapBase.EXOne;
			}
			GameObject clone = Object.Instantiate(enemyWrapBase.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform);
			// Instantiate appends "(Clone)" to the name, so the clone is renamed to match its
			// source.
			clone.name = enemyWrapBase.name;
			clone.SetActive(true);
			// The enemy faces a random angle of SpawnCircleOffset plus a value drawn with
			// RandomUtil.RandomIdx(SpawnCircleRange).
			int randomAngle = RandomUtil.RandomIdx(SpawnCircleRange);
			clone.transform.Rotate(new Vector3(0f, 0f, SpawnCircleOffset + randomAngle));
			EnemyWrapBase wrap = clone.GetComponent<EnemyWrapBase>();
			if (wrap != null)
			{
				wrap.TheEnemy.gameObject.SetActive(true);
				if (WithDifferentiation)
				{
					wrap.TheEnemy.MakeDifference();
				}
				wrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
				if (wrap.TheEnemy.SR != null)
				{
					wrap.TheEnemy.SR.sortingOrder = wrap.TheEnemy.Idx;
				}
			}
			HasSpawnCount++;
		}
		// The tick advances whether or not an enemy spawned, so ticks with no entry pass as empty
		// time.
		CurrentFrame++;
		if (HasFinished())
		{
			StopSpawn(true);
		}
	}

	public void StopSpawn(bool isFinished)
	{
		CancelInvoke();
	}

	public int GetSpawnCircleOffset()
	{
		return 0;
	}

	public int GetSpawnCircleRange()
	{
		return 360;
	}

	public int GetTotalAmount()
	{
		if (SpawnPointDict == null)
		{
			return 0;
		}
		return SpawnPointDict.Count;
	}

	public float GetSpwarnDuration()
	{
		return SpawnDuration;
	}

	/// <summary>
	/// Finished once the spawn count reaches the schedule size. An empty schedule counts as
	/// finished at the first tick.
	/// </summary>
	public bool HasFinished()
	{
		if (SpawnPointDict == null)
		{
			return false;
		}
		if (HasSpawnCount >= SpawnPointDict.Count)
		{
			return true;
		}
		return false;
	}

	public void RegisterOnFinish(UnityAction Evt)
	{
	}

	public void UnregisterOnFinish(UnityAction Evt)
	{
	}
}
