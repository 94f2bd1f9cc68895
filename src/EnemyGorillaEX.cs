/*
 * Jumping gorilla whose landings alternate between Stand and StandFast and which, when hit by a
 * forcing bullet, is pushed away from the world origin. Jump-state callbacks drive the animation,
 * a random next direction, and the landing sound and particle. A large HP loss triggers Injured,
 * which stops the movement until ResumeToMove runs InjureDuration later and resets the
 * fast-landing counter. Update changes the jump angle with height each frame.
 */
using UnityEngine;

public class EnemyGorillaEX : Enemy
{
    public enum EGorillaMoveState
    {
        Move        = 0,        
        Injured     = 1,      
    }     
    
    public EGorillaMoveState GorillaMoveState;
    
	public float HpLosePercentGoInjured = 0.3f;  
	public float InjureDuration         = 2.0f;
	public float NoInjureTime           = 2.5f;
	protected float _lastInjuredPercent = 0;
	protected float _lastInjuredTime    = 0;
    public string SoundOnInjured        = string.Empty;
    public string SoundOnLand           = string.Empty;
    public string ParticleOnLand        = string.Empty;

    public float AdditionAngle  = 5;
    protected float _initJumpAngle;
    
    /// <summary>
    /// Toggles between 0 and 1 to alternate plain and fast landings.
    /// </summary>
    protected int  _fastJumpCnt             = 0;
    public float FastJumpDelay = 0.2f;
    
    public override void OnJumpStateChangeDo()
	{
		if (_jumpMovement.State == JumpMovement.EState.Jump)
		{
		    if (HasDead() == false)
		    {
                SAnimator.PlayAnimByName("Jump");		        
		    }
		}
		else
        if (_jumpMovement.State == JumpMovement.EState.Stand && HasDead() == false && GorillaMoveState != EGorillaMoveState.Injured)
		{
			SAnimator.PlayAnimByName("Stand");    
            
            // Only 0 and 1 are handled; any other result keeps the previous direction.
            int randomNum = RandomUtil.RandomIdx(1, true);
            if (randomNum == 0)
            {
                _jumpMovement.NextLandscapeDirection = JumpMovement.ELandscapeJumpDirection.Left;
            }
            else
            if (randomNum == 1)
            {
                _jumpMovement.NextLandscapeDirection = JumpMovement.ELandscapeJumpDirection.Right;
            }               
            
            if (string.IsNullOrEmpty(SoundOnLand) == false)
            {
                 MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffectFullName(SoundOnLand);
            } 
                    
            if (string.IsNullOrEmpty(ParticleOnLand) == false)
            {
                SimpleParticleItem psitem = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(ParticleOnLand,  MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
    	        if (psitem != null)
    	        {
    	            psitem.transform.position = transform.position;
    	            psitem.PlayParticle();
    	        }
            }  
            
            // Starting from 0, the first landing only sets the counter to 1; the next plays
            // StandFast over Stand and clears it; the one after that is plain again, and so on.
            if (_fastJumpCnt > 0)
            {
                SAnimator.PlayAnimByName("StandFast");                  
                --_fastJumpCnt;
            }
            else
            {
                _fastJumpCnt = 1;
            }       
		}

	}	
    
    protected override void OnHitNotDieDo (Bullet bullet)
	{
	    int hpLose  = HPMax - _hpCurrent;
	    float percent = (float)hpLose / HPMax;
        // The gorilla needs HpLosePercentGoInjured more HP lost since the last injury and 4.5 s
        // (InjureDuration + NoInjureTime) since its time; with _lastInjuredTime at 0, nothing can
        // injure it before 4.5 s of game time.
        if (percent - _lastInjuredPercent >= HpLosePercentGoInjured && _lastInjuredTime + NoInjureTime + InjureDuration <= Time.time)
        {
            _lastInjuredTime = Time.time;
			GorillaMoveState    = EGorillaMoveState.Injured;
			_lastInjuredPercent = percent;
			_jumpMovement.StopMove();				
			SAnimator.PlayAnimByName("Injured");            
            
            if (string.IsNullOrEmpty(SoundOnInjured) == false)
            {
                 MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffectFullName(SoundOnInjured);
            }
            Invoke("ResumeToMove", 		InjureDuration);      
        }	   
	}
	
	protected override void OnBulletForceHitDo(Bullet bullet)
	{
		//push to radius0   vector(0,0) -> self.vector
		Vector3 collisionDirection  = (transform.position - Vector3.zero).normalized;  
		_rgdBody.AddForce(new Vector2(collisionDirection.x * bullet.BForce.Force, collisionDirection.y * bullet.BForce.Force));		
	}    
    
    /// <summary>
    /// Left empty, so the base's resume does nothing here; BaseResumeMovement still reaches the
    /// base version.
    /// </summary>
    public override void ResumeMovement ()
    {
        //节省cpu解锁的时间,这边自己设定
    }
    
    public void BaseResumeMovement()
    {
        base.ResumeMovement ();
    }
    
	public void ResumeToMove()
	{
	    if (HasDead() == false)
	    {
			GorillaMoveState = EGorillaMoveState.Move;
			// Cleared so that the first landing after an injury is a plain Stand.
			_fastJumpCnt     = 0;
			_jumpMovement.StandForAWhile();
			SAnimator.PlayAnimByName("Stand");   	        
			
            int randomNum = RandomUtil.RandomIdx(1, true);
            if (randomNum == 0)
            {
                _jumpMovement.NextLandscapeDirection = JumpMovement.ELandscapeJumpDirection.Left;
            }
            else
            if (randomNum == 1)
            {
                _jumpMovement.NextLandscapeDirection = JumpMovement.ELandscapeJumpDirection.Right;
            }               
	    }
	}	
    protected override void Start()
    {
        base.Start();
        // Captured once, so the per-frame offset in Update always starts from the configured
        // angle.
        _initJumpAngle = _jumpMovement.LandscapeAngle;  
    }

    protected override void Update()
    {
        base.Update(); 
        // At local Y 4 with AdditionAngle 5, the angle is the initial one plus 10; above Y 6 the
        // change is negative.
        _jumpMovement.LandscapeAngle = _initJumpAngle + AdditionAngle * (6 - transform.localPosition.y);        
    }    
}
