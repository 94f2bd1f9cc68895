/*
 * Static counters hand out monster and bullet indices that wrap back to zero; ResetAll restarts
 * both counters.
 */
using UnityEngine;

public class IdxMgr 
{
    static int MonsterIdx { get { return _monsterIdx; } set { _monsterIdx = value; } }
    static int _monsterIdx = 0;
    static public int GetNextMonsterIdx() 
    { 
        _monsterIdx++;
        // The counter is incremented before the check, so the sequence runs 1, 2, …, 49999, 0, 1.
        // Zero is returned only right after a wrap.
        if (_monsterIdx >= 50000)
        {
            _monsterIdx = 0;
        }
        return MonsterIdx; 
    }

    static int BulletIdx { get { return _bulletIdx; } set { _bulletIdx = value; } }
    static int _bulletIdx = 0;
    static public int GetNextBulletIdx() 
    {
        _bulletIdx++;
        if (_bulletIdx >= 50000)
        {
            _bulletIdx = 0;
        }
        return BulletIdx; 
    }

    static public void ResetAll()
    {
        _monsterIdx = 0;
        _bulletIdx = 0;
    }
}
