/*
 * Spinning enemy whose rotater speeds up in steps as it loses HP when IsFasterWhenBeHit is set,
 * and whose rotater is set idle on death.
 */
using UnityEngine;


public class EnemyFingertipGyro : Enemy
{
    public Rotater RT;
    
    public bool   IsFasterWhenBeHit;
    public float  RotateInitValue           = 1.0f;
    public float  IncreaseRSpeedUnit        = 0.5f;
    public float  AddUnitPerHPPercentLose   = 0.1f;
    
    protected override void Awake()
    {
        base.Awake();
    }
    
    protected override void OnHit (Bullet bullet, Collider2D collision, bool DoOnHitPESE = true, bool useHitPercent = false, float hitPercent = 1, bool cancelRecordBullet=false)
    {
        base.OnHit (bullet, collision);

        if (IsFasterWhenBeHit == true)
        {
            if (HasDead() == false)
            {  
                // Speed rises by one IncreaseRSpeedUnit for each full AddUnitPerHPPercentLose of
                // HP lost: with HPMax 100 and 75 HP left, 0.25 / 0.1 floors to 2, so the speed
                // becomes 1.0 + 2 * 0.5 = 2.0.
                int hpLose      = HPMax - _hpCurrent;                
                float percent   = (float)hpLose / HPMax;
                int add         = (int)System.Math.Floor(percent / AddUnitPerHPPercentLose);
               
                RT.Speed = RotateInitValue + add * IncreaseRSpeedUnit;
            }
                                 
        }
        
        
        
    }
    
    

    public override void OnDead (Bullet bullet)
    {
        base.OnDead(bullet);
        RT.State = Rotater.EState.Idle;
    }
}
