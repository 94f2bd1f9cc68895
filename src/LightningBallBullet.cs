/*
 * Bullet with two forms. It starts small; the first non-fatal hit switches it to the big form,
 * with a larger collider radius, BigStateVelocity and the big sound, and schedules OnDead after
 * BigToDeadDuration. ReuseReset returns it to the small form for pooling.
 */
using UnityEngine;

public class LightningBallBullet : Bullet {
	public enum EActionState
	{
		Small,
		Big
	}
	public GameObject SmallOneGO;
	public GameObject BigOneGO;
	public CircleCollider2D CircleCollider;
	public EActionState ActionState;

	public float SmallCircleColliderSize = 0.27f;
	public float BigCircleColliderSize = 1.55f;
	public float BigStateVelocity = 0.2f;
	public float BigToDeadDuration = 1.5f;

	protected override void Start ()
	{
		base.Start ();
		ResetToSmall();
	}

	public void ResetToSmall()
	{
		CircleCollider.radius = SmallCircleColliderSize;
		SmallOneGO.SetActive(true);
		BigOneGO.SetActive(false);
		ActionState = EActionState.Small;
	}
	public override void OnBeHitNotDead ()
	{
		// This guard means later hits while big don't reschedule OnDead or replay the sound.
		if(ActionState == EActionState.Small)
		{
			ActionState = EActionState.Big;
			CircleCollider.radius = BigCircleColliderSize;
			SmallOneGO.SetActive(false);
			BigOneGO.SetActive(true);
			_movement.VelocityValue = BigStateVelocity;
			// Invoke resolves the method by its string name, so renaming OnDead would silently
			// stop the delayed death.
			Invoke("OnDead", BigToDeadDuration);
			GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillLightningBallBig");
		}
	}

	public override void ReuseReset ()
	{
		base.ReuseReset ();
		ResetToSmall();
	}
}
