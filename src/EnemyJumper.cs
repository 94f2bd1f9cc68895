/*
 * Jumping enemy that casts its body movement to JumpMovement in Awake and registers its own
 * callback, so each jump or landing switches between the Jump and Stand animations while it is
 * alive. BodyMovement must be a JumpMovement, or the cast throws.
 */
using UnityEngine;

public class EnemyJumper : Enemy
{
	public JumpMovement JumpMovement;
	protected override void Awake()
	{
		base.Awake();
		JumpMovement                        = (JumpMovement)BodyMovement;
		this.JumpMovement.OnStateChange     = OnJumpStateChangeDo;
	}
	
	public override void OnJumpStateChangeDo()
	{

		if (this.JumpMovement.State == JumpMovement.EState.Jump)
		{
		    if (HasDead() == false)
		    {
                SAnimator.PlayAnimByName("Jump");		        
		    }
		}
		else
        if (this.JumpMovement.State == JumpMovement.EState.Stand && HasDead() == false)
		{
			SAnimator.PlayAnimByName("Stand");			
		}
	}	
}
