/*
 * Flashing enemy that loses its collider during a Flash state, entered whenever its lost-HP
 * fraction has grown by HPLosePercentToFlash since the last one; at each flash end it returns to
 * Move, turns its wrapper by a random angle, speeds up and steps outward.
 */
using UnityEngine;


public class EnemyFlasherEX : Enemy
{
    public enum EActState
    {
        Move        = 0,        
        Flash 	    = 1,         
    }
    
    public EnemyWrapBase TheWrap;
    public float HPLosePercentToFlash   = 0.1f;
	protected float _lastInjuredPercent = 0;
	public  Movement TheMov;
	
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
      
        // Hits during a flash neither retrigger it nor advance the threshold mark.
        if (ActState == EActState.Flash)
        {
            return;
        }

        // With 0.1, a flash at 12% lost moves the mark to 0.12, so the next one needs 22%.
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
		    TheWrap.transform.Rotate(new Vector3(0, 0, RandomUtil.RandomIdx(180)));
		}
		// The speed compounds: after two flash ends the enemy moves at 1.7 * 1.7 = 2.89 times its
		// starting velocity; the 0.2 shift moves it along its local Y.
		TheMov.VelocityValue = 1.7f * TheMov.VelocityValue;
		transform.localPosition += new Vector3(0, 0.2f, 0);
	}    
}
