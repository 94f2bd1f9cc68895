/*
 * Makes a zombie that starts buried, showing only its hand, and rises after ComeOutDelay seconds.
 * Start hides the sprite, disables the collider and physics, and schedules ComeOut. ComeOut
 * restores those, plays the emerge effects, adds FullBodyHP and leaves the zombie standing.
 */
using UnityEngine;

public class EnemyZombie : Enemy {

	public GameObject Hand;

	public string SoundOnComeOut;
	public string VoiceOnComeOut;
	public string ParticleNameOnComeOut;
	public float ComeOutDelay=3f;
	public float StandWhile=0.3f;

	public int FullBodyHP=1500;

	protected override void Start ()
	{
		base.Start ();
		Hand.gameObject.SetActive (true);
		if (_collider != null) {
			_collider.enabled = false;
		}
		// With simulation off, the body neither moves nor collides until ComeOut turns it back on.
		_rgdBody.simulated=false;
		SAnimator.PlayAnimByName ("Under");
		Invoke ("ComeOut", ComeOutDelay);
		SR.color = new Color(1,1,1,0);
	}

	public void ComeOut()
	{
		if (_collider != null) {
			_collider.enabled = true;
		}
		_rgdBody.simulated=true;
		Hand.gameObject.SetActive (false);
		SR.color = new Color(1,1,1,1);
		if (!string.IsNullOrEmpty (ParticleNameOnComeOut)) {
			MonoSingleton<GamePlayCtrl>.Instance.FXCtrlObj.PlayParticleByFullName (ParticleNameOnComeOut, transform.position);
		}
		if (!string.IsNullOrEmpty (SoundOnComeOut)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect (SoundOnComeOut, true);
		}
		if (!string.IsNullOrEmpty (VoiceOnComeOut)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect (VoiceOnComeOut, true);
		}
		// Both values rise by the same amount, so earlier damage is kept: HPMax 200 with 150 left
		// becomes 1700 with 1650.
		HPMax = FullBodyHP + HPMax;
		_hpCurrent = FullBodyHP + _hpCurrent;
		ActStand ();
	}

	public void StandToThinkNext()
	{
		Invoke ("DoNextAction", StandWhile);
	}

	public void ActStand()
	{
		BodyMovement.SetMoveSpeedMulti (0f);
		SAnimator.PlayAnimByName ("Stand");
	}

	public void ActWalk()
	{
		BodyMovement.SetMoveSpeedMulti (1f);
		SAnimator.PlayAnimByName ("Walk");
	}

	public void DoNextAction( )
	{
		int maxTypes = 1;
		int rdIndex = RandomUtil.RandomIdx (maxTypes, true);
		if (rdIndex == 0) {
			ActStand ();
		} else {
			ActWalk ();
		}
	}

	public override void OnDead (Bullet bullet)
	{
		base.OnDead (bullet);
		// Cancels a pending ComeOut or DoNextAction so neither runs after death.
		CancelInvoke ();
	}

}
