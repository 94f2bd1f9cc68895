using UnityEngine;


/// <summary>
/// Enemy that enters a Flash state with its collider off each time its lost-HP fraction has grown
/// by HPLosePercentToFlash since the last flash; OnFlashRunEnd restores Move, the collider and the
/// animation, and turns the wrapper by a random angle.
/// </summary>
public class EnemyFlasher : Enemy
{
    public enum EActState
    {
        Move        = 0,        
        Flash 	    = 1,         
    }
    
    public EnemyWrapBase TheWrap;
    public float HPLosePercentToFlash   = 0.1f;
	protected float _lastInjuredPercent = 0;
	
	public EActState ActState;
	
	protected override void Awake()
	{
		base.Awake();
		if (TheWrap == null)
		{
			TheWrap = GetComponentInParent<EnemyWrapBase>();
		}
	}    
    
    
    protected override void OnHitNotDieDo (Bullet bullet)
	{
	    float percent = GetLoseHPPercent();
      
        // Hits during a flash are ignored and do not move _lastInjuredPercent.
        if (ActState == EActState.Flash)
        {
            return;
        }

        // Thresholds count from the last flash: with 0.1, losing 12% flashes and sets the mark to
        // 0.12, so the next flash needs 0.22.
        if (percent - _lastInjuredPercent >= HPLosePercentToFlash)
        {
        	_lastInjuredPercent = percent;
            GoFlash();
        }	   
	}
	
    public void GoFlash()
	{
	    ActState = EActState.Flash;
		if (SAnimator != null)
		{
		    SAnimator.PlayAnimByName("Flash");
		}
	    _collider.enabled = false;
	}
	
	public void CheckAndEnableCollider()
	{
	    if (_collider.enabled == false)
	    {
	        _collider.enabled = true;
	    }
	}
	
	public void OnFlashRunEnd()
	{
	    ActState = EActState.Move;
	    _collider.enabled = true;
		if (SAnimator != null)
		{
		    SAnimator.PlayAnimByName("Move");
		}
		if (TheWrap == null)
		{
		    TheWrap = GetComponentInParent<EnemyWrapBase>();
		}
		if (TheWrap != null)
		{
		    // The random index is used directly as degrees about Z, moving the enemy to a new
		    // direction around the wrapper's pivot.
		    TheWrap.transform.Rotate(new Vector3(0, 0, RandomUtil.RandomIdx(180)));
		}
	}    
}
