/*
 * Spawns TotalAmount pooled enemies over SpwarnDuration seconds at angles across an arc.
 * StartSpawn splits the duration into ticks at 100 per second and repeatedly invokes
 * CheckAndSpawn. That method adds a fractional per-tick amount to an accumulator and spawns its
 * whole part through Spawn. After the final tick StopSpawn ends the repeat, increments FinishCnt
 * and raises OnFinish. The arc's start angle can be randomized in Awake, or set relative to
 * another spawner's offset on enable.
 */
using System;
using UnityEngine.Events;
using UnityEngine;
using DG.Tweening;

public class EnemySpawnerStyle02 : GamePlayObjPool, IEnemySpawner
{
    public enum EState
    {
        Idle = 0,
        Spawning = 1
    }

    public int EnemyID;
    public int SpawnCircleOffset = 0;
    public int CircleOffsetMax = 360;
    public int SpawnCircleRange = 360;
    public bool UseRandomCirlceOffset;
    public int CircleOffsetMin = 0;
    public float SpwarnDuration = 1f; //unit: sec
    public int TotalAmount = 100;
    public bool UniformGeneration;
    public bool WithDifferentiation;
    public Transform PlayRuntimeParent;
    public EnemySpawnerStyle02 RelateOtherSpawnerStyle2;
    public int RelateCircleOffsetMin = 90;
    public int RelateCircleOffsetMax = 270;

    protected float _nextSpawnTime;
    protected int _spawnSegCount;
    protected int _hasSpawnSegCount;
    protected int _hasSpawnAmount;
    protected float _amountPerFrame;
    protected float _addUpAmountByFrame;
    protected int _idx;
    /// <summary>
    /// Ticks per second; CheckAndSpawn is repeated every 1/100 s.
    /// </summary>
    public const int FRAME_PER_SEC = 100;

    public EState State;
    /// <summary>
    /// Counts completed runs; HasFinished needs at least one and the Idle state.
    /// </summary>
    public int FinishCnt;
    public bool StartAtEnabled;

    protected override void Awake()
    {
        base.Awake();
        // Without an assigned parent, a child container is created to hold spawned enemies.
        if (PlayRuntimeParent == null)
        {
            GameObject runtimObj = new GameObject("PlayRuntimeParent");
            runtimObj.transform.SetParent(transform);
            PlayRuntimeParent = runtimObj.transform;
        }

        if (UseRandomCirlceOffset)
        {
            SpawnCircleOffset = UnityEngine.Random.Range(CircleOffsetMin, CircleOffsetMax);
        }
    }

    protected virtual void OnEnable()
    {
        // The offset follows the other spawner's current offset plus a random int from 90 up to
        // 269 by default; e.g. 30 plus 180 gives 210.
        if (RelateOtherSpawnerStyle2 != null)
        {
            int rlt1 = UnityEngine.Random.Range(RelateCircleOffsetMin, RelateCircleOffsetMax);
            SpawnCircleOffset = RelateOtherSpawnerStyle2.SpawnCircleOffset + rlt1;
        }

        if (StartAtEnabled)
        {
            StartSpawn();
        }
    }

    public void StartSpawn()
    {
        State = EState.Spawning;
        // e.g. 1 s gives 100 segments, and 30 enemies over 0.5 s gives 50 segments at 0.6 enemies
        // per tick.
        _spawnSegCount = (int)(SpwarnDuration * FRAME_PER_SEC);
        _hasSpawnSegCount = 0;
        _hasSpawnAmount = 0;
        //calc
        _amountPerFrame = TotalAmount / ((float)_spawnSegCount);
        _addUpAmountByFrame = 0;
        Debug.Log("_amountPerFrame = " + _amountPerFrame);
        // The first check runs without delay.
        InvokeRepeating("CheckAndSpawn", 0, 1f / FRAME_PER_SEC);
    }

    public void StopSpawn(bool isFinished = false)
    {
        State = EState.Idle;
        // CancelInvoke with no arguments stops every pending Invoke on this component.
        CancelInvoke();

        if (isFinished)
        {
            FinishCnt++;
            if (OnFinish != null)
            {
                OnFinish();
            }
        }
    }
    public void CheckAndSpawn()
    {
        if (State == EState.Spawning)
        {
            // Indices 0 through _spawnSegCount inclusive spawn, which is one more tick than the
            // segment count; the next tick finishes the run.
            if (_hasSpawnSegCount <= _spawnSegCount)
            {
                _addUpAmountByFrame += _amountPerFrame;
                if (_addUpAmountByFrame >= 1)
                {
                    int amount = (int)Math.Floor(_addUpAmountByFrame);
                    // From the second-to-last index on, the amount becomes whatever remains of
                    // TotalAmount, absorbing float rounding, but only when the accumulator reached
                    // 1 on that tick; the last tick then only makes up a shortfall.
                    if (_hasSpawnSegCount >= _spawnSegCount - 1)
                    {
                        amount = TotalAmount - _hasSpawnAmount;
                    }
                    Spawn(amount);
                    // Only the whole part is removed, so fractions carry over; at 0.6 per tick the
                    // sums 0.6, 1.2, 0.8, 1.4, 1.0 spawn on the 2nd, 4th and 5th ticks.
                    _addUpAmountByFrame -= (float)Math.Floor(_addUpAmountByFrame);
                }
                _hasSpawnSegCount++;
            }
            else
            {
                StopSpawn(true);
            }
        }
    }

    public void Spawn(int amount)
    {
        // Zero or negative amounts do nothing, e.g. when the final remainder is already spawned.
        if (amount <= 0)
        {
            return;
        }

        _hasSpawnAmount += amount;
        for (int i = 0; i < amount; i++)
        {

            Transform enemyWrapTrans = Fetch(PlayRuntimeParent);

            // A random angle below SpawnCircleRange; UniformGeneration replaces it with the
            // floored z angle of a uniformly random rotation.
            int rnd = RandomUtil.RandomIdx(SpawnCircleRange);
            if (UniformGeneration)
            {
                rnd = (int)Math.Floor(UnityEngine.Random.rotationUniform.eulerAngles.z);
            }
            // e.g. offset 90 and rnd 45 rotate the fetched wrap by 135 degrees about z.
            enemyWrapTrans.Rotate(new Vector3(0, 0, SpawnCircleOffset + rnd));
            EnemyWrapBase wrap = enemyWrapTrans.GetComponent<EnemyWrapBase>();
            if (wrap != null)
            {
                if (WithDifferentiation)
                {
                    wrap.TheEnemy.MakeDifference();
                }
                wrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
                // The sorting order follows the monster index assigned just above.
                wrap.TheEnemy.SR.sortingOrder = wrap.TheEnemy.Idx;
                _idx++;
            }
        }
    }

    public int GetSpawnCircleOffset()
    {
        return SpawnCircleOffset;
    }

    public int GetSpawnCircleRange()
    {
        return SpawnCircleRange;
    }

    public int GetTotalAmount()
    {
        return TotalAmount;
    }

    public float GetSpwarnDuration()
    {
        return SpwarnDuration;
    }

    public bool HasFinished()
    {
        return FinishCnt > 0 && State == EState.Idle;
    }

    #region delegate
    public event UnityAction OnFinish;
    public void RegisterOnFinish(UnityAction Evt)
    {
        OnFinish += Evt;
    }

    public void UnregisterOnFinish(UnityAction Evt)
    {
        OnFinish -= Evt;
    }
    #endregion
}
