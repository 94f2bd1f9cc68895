/*
 * An enemy that waits WaitDuration seconds faded, without collider or movement, then turns solid
 * and gains 0.07 speed multiplier per OtherInUpdate call, e.g. 1.7 after ten calls.
 */
using UnityEngine;

using DG.Tweening;

public class EyeBoy : Enemy {
	public float WaitDuration = 3;

	protected override void Start() {
		this.SR.color = new Color(1, 1, 1, 0.4f);
		this._collider.enabled = false;
		this.BodyMovement.SetMoveSpeedMulti(0);
		Invoke("StartRun", WaitDuration);
	}
	public void StartRun() {
		this._collider.enabled = true;
		this.SR.color = new Color(1, 1, 1, 1);
		this.BodyMovement.SetMoveSpeedMulti(1);
	}
	protected override void OtherInUpdate() {
		if (this._collider.enabled == true) {
			this.BodyMovement.SetMoveSpeedMulti(this.BodyMovement.GetMoveSpeedMulti() + 0.07f);
		}
	}
}
