/*
 * Spawns copies of a stick template for a set time, and the gap between spawns shrinks after each
 * one. StartSpawn arms the spawner and Update does the timing. DoSpawn clones the template's
 * wrapper and gives each stick a random speed and angle.
 */
using DG.Tweening;
using UnityEngine;

public class StickCtrl : MonoBehaviour
{
    public enum EActState
    {
        Idle,
        Spawning
    }

    public ChaosStick StickTpl;
    public Transform SpawnParent;
    public EActState ActState;
    public float MaxSpawnInterval = 10;
    public float MinSpawnInterval = 1;
    public float IntervalReduceStep = 1;
    public float SpawnDuration = 120;
    public float MaxSpeedMulti = 2;

    protected float _nextSpawnAt;
    protected float _spawnStartAt;
    protected int _sortingOrder;
    protected float _nextSpawnInterval = 1;
    public void StartSpawn(float duration)
    {
        ActState = EActState.Spawning;
        _nextSpawnInterval = MaxSpawnInterval;
        // Zero makes the first spawn happen on the next Update.
        _nextSpawnAt = 0;
        _spawnStartAt = Time.time;
        SpawnDuration = duration;
    }
    public void DoSpawn()
    {
        // Each stick gets a sorting order 2 above the last, with its eye one above its body, so
        // newer sticks draw over older ones.
        _sortingOrder += 2;
        var go = Instantiate(StickTpl.ParentWrap.gameObject, SpawnParent);
        var stick = go.transform.GetChild(0).GetComponent<ChaosStick>();
        stick.gameObject.SetActive(true);
        stick.SR.sortingOrder = _sortingOrder;
        stick.Eye.sortingOrder = _sortingOrder + 1;
        // The speed bounds are floats, giving a multiplier from 1 to 2 with the default. The angle
        // uses integer bounds, so it is a whole number of degrees from 0 to 359.
        stick.BodyMov.SetMoveSpeedMulti(Random.Range(1, MaxSpeedMulti));
        stick.ParentWrap.localEulerAngles = new Vector3(0, 0, Random.Range(0, 360));
    }
    public void Update()
    {
        if(_spawnStartAt + SpawnDuration <= Time.time)
        {
            ActState = EActState.Idle;
        }
        if (ActState == EActState.Spawning && _nextSpawnAt <= Time.time)
        {
            // With the defaults the gaps are 10, 9, 8, ... down to a floor of 1 second, so spawns
            // fall at 0, 10, 19, 27, ... seconds.
            _nextSpawnAt = Time.time + _nextSpawnInterval;
            _nextSpawnInterval -= IntervalReduceStep;
            if(_nextSpawnInterval < MinSpawnInterval)
            {
                _nextSpawnInterval = MinSpawnInterval;
            }
            DoSpawn();
        }
    }
}
