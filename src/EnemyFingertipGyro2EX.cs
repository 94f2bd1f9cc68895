/*
 * Two-rotor spinner: when IsFasterWhenBeHit is set, both rotaters change speed by the same count
 * of HP-loss steps, and both are set idle on death.
 */
using UnityEngine;


public class EnemyFingertipGyro2EX : Enemy
{
    public Rotater RT;
    public Rotater RT2;
    
    public bool   IsFasterWhenBeHit;
    
    public float  RotateInitValue           = 1.3f;
    public float  RotateInitValue2          = 2.0f;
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
                int hpLose      = HPMax - _hpCurrent;                
                float percent   = (float)hpLose / HPMax;
                // One step per full AddUnitPerHPPercentLose of HP lost, rounded down.
                int add         = (int)System.Math.Floor(percent / AddUnitPerHPPercentLose);
               
                RT.Speed = RotateInitValue + add * IncreaseRSpeedUnit;
                // The second rotor moves by twice the unit in the negative direction: with HPMax
                // 100 and 75 HP left there are 2 steps, so RT becomes 1.3 + 2 * 0.5 = 2.3 while
                // RT2 becomes 2.0 - 2 * 0.5 * 2 = 0.0, and further steps make it negative.
                RT2.Speed = RotateInitValue2 + add * IncreaseRSpeedUnit * -2.0f;
            }
                                 
        }
    }


    public override void OnDead (Bullet bullet)
    {
        base.OnDead(bullet);
        RT.State  = Rotater.EState.Idle;
        RT2.State = Rotater.EState.Idle;
    }
}
