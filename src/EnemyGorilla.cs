/*
 * Jumping gorilla driven by the base's JumpMovement state callback: each landing plays Stand,
 * picks a random left or right direction for the next jump, and plays the landing sound and
 * particle. A large enough HP loss puts it into Injured, which stops the jump movement, and
 * ResumeToMove, invoked InjureDuration later, returns it to standing and moving. Update changes
 * the jump's landscape angle every frame according to how low the gorilla sits.
 */
using UnityEngine;

public class EnemyGorilla : Enemy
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

    public float AdditionAngle = 5;
    /// <summary>
    /// Captured once in Start, so Update's height offset is always applied to the configured angle
    /// and does not pile up.
    /// </summary>
    protected float _initJumpAngle;
    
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
            // Only 0 and 1 are handled; any other result leaves the previous direction in place.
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
                    
            // The particle comes from the shared object manager under GamePlay and is placed at
            // the gorilla's landing point; a null result means no particle is shown.
            if (string.IsNullOrEmpty(ParticleOnLand) == false)
            {
                SimpleParticleItem psitem = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(ParticleOnLand,  MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
    	        if (psitem != null)
    	        {
    	            psitem.transform.position = transform.position;
    	            psitem.PlayParticle();
    	        }
            }            
        
                   
            
		}
	}	
    
    protected override void OnHitNotDieDo (Bullet bullet)
	{
	    int hpLose  = HPMax - _hpCurrent;
	    float percent = (float)hpLose / HPMax;
        // Two gates: at least HpLosePercentGoInjured more HP lost since the last injury, and
        // InjureDuration + NoInjureTime (4.5 s by default) passed since it. Injured at t=10, the
        // gorilla can't be injured again before t=14.5. Since _lastInjuredTime starts at 0, no
        // injury is possible in the first 4.5 s of game time.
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
	    // Skipped if the gorilla died during the injury pause, so a dead body stays put.
	    if (HasDead() == false)
	    {
			GorillaMoveState = EGorillaMoveState.Move;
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
        _initJumpAngle = _jumpMovement.LandscapeAngle;  
    }

    protected override void Update()
    {
        base.Update(); 
        // With AdditionAngle 5 at local Y 4, the angle is the initial one plus 10; above Y 6 the
        // addition turns negative.
        _jumpMovement.LandscapeAngle = _initJumpAngle + AdditionAngle * (6 - transform.localPosition.y);        
    }    
}
