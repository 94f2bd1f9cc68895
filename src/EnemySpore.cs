/*
 * Freezes a spore enemy once it has lost enough HP, then kills it after AutoDeadDuration unless it
 * dies first.
 */
using UnityEngine;

public class EnemySpore : EnemyBoomer {

	public enum ESporeState
	{
		Move,
		CanNotMove
	}
	public ESporeState SporeState;
	public string SoundOnCanNotMove=string.Empty;

	public float NoMoveHpLosePercent = 0.7f;
	public float AutoDeadDuration = 10f;

	protected override void OnHitNotDieDo (Bullet bullet)
	{
		base.OnHitNotDieDo (bullet);
		if (GetLoseHPPercent () >= NoMoveHpLosePercent) {
			// This check lets the freeze run only once, so later hits do not restart the death
			// timer.
			if (SporeState != ESporeState.CanNotMove) {
				SporeState = ESporeState.CanNotMove;
				SAnimator.PlayAnimByName ("CanNotMove");
				// Requires BodyMovement to be a LinarMovement; any other type throws on this cast.
				LinarMovement lm = (LinarMovement)BodyMovement;
				lm.Mov.Direction = Vector2.zero;
				lm.Mov.VelocityValue=0f;
				if (!string.IsNullOrEmpty (SoundOnCanNotMove)) {
					MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffectFullName (SoundOnCanNotMove, true);
				}
				Invoke ("TimerDead", AutoDeadDuration);
			}
		}
	}
	public void TimerDead()
	{
		// Skips OnDead if the spore was already killed before the timer fired.
		if (!HasDead ()) {
			OnDead (null);
		}
	}
}
