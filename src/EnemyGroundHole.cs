/*
 * On start, enables one randomly chosen spawner from SpawnerTypes, hands it this hole's start
 * delay and disables the others. It then schedules its own death after a random lifetime, and on
 * death its SR color becomes fully transparent.
 */
using UnityEngine;
using System;
    
public class EnemyGroundHole : Enemy {

    public EnemySpawnerStyle04[] SpawnerTypes; 
    public float SpawnStartDelay = 3;

    public float SpawnDurationMin = 2;
    public float SpawnDurationMax = 3.5f;


    protected override void Start()
    {
        base.Start(); 
        int spawnIdx = RandomUtil.RandomIdx(SpawnerTypes.Length, false);
        for (int i = 0; i < SpawnerTypes.Length; i++)
        {
            if (spawnIdx == i)
            {
                // The delay is set before SetActive so it is already in place when the spawner's
                // object is enabled.
                SpawnerTypes[i].SpawnStartDelay = SpawnStartDelay; 
                SpawnerTypes[i].gameObject.SetActive(true);
            }
            else
            {
                SpawnerTypes[i].gameObject.SetActive(false);
            }
        }

        // The lifetime counts from the spawn delay, so with the defaults 3, 2 and 3.5 death comes
        // between 5 and 6.5 seconds.
        float duration = UnityEngine.Random.Range(SpawnStartDelay + SpawnDurationMin, SpawnStartDelay + SpawnDurationMax);
        // Invoke finds the method by its name string, so renaming GoDead breaks this timer.
        Invoke("GoDead", duration); 
    }

   public void GoDead()
   {
        // Skips the death if OnDead already ran, for example from a bullet before the timer fired.
        if (HasDead())
        {
            return;                    
        }                         

        OnDead(null);
   }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);
        SR.color = new Color(0, 0, 0, 0); 
    }


}
