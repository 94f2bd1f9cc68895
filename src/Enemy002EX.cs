/*
 * On a hit that does not kill, a Normal enemy switches to Run at OnHitVel speed, and each update
 * returns it to Normal once movement slows to ReduceAtLeastKeepV.
 */
using UnityEngine;

public class Enemy002EX : Enemy
{
	public Movement TheMov;

	public EActState ActState;

	public float OnHitVel = 0.4f;

	protected override void OnHitNotDieDo(Bullet bullet)
	{
		if (this.ActState == EActState.Normal)
		{
			this.ActState = EActState.Run;
			this.TheMov.VelocityValue = this.OnHitVel;
		}
	}

	protected override void OtherInUpdate()
	{
		if (this.TheMov.VelocityValue <= this.TheMov.ReduceAtLeastKeepV)
		{
			this.ActState = EActState.Normal;
		}
	}

	public enum EActState
	{
		Normal = 0,
		Run = 1
	}
}
