/*
 * Runs a snake enemy that appears, attacks and hides on Invoke timers, with the last attack of
 * each cycle replaced by a charged beam. ShowSelf schedules the ordinary DoAttack calls, one
 * DoAttackShootFocus and a HideSelf. The focus step shows FocusGO for FocusTime, then
 * DoAttackShootBeam swaps it for ShootBullet and EB. HideSelf cancels all pending timers, turns
 * those three objects off, parks the snake at local Y 99 and schedules the next appearance. Enough
 * damage since the last hide forces HideSelf early.
 */
using UnityEngine;

public class EnemySnakeEX : EnemyMotherAndChildren {

	public enum EActState
	{
		Hidden,
		Idle,
		Attack
	}
	public EActState ActState;

	public string ShowSelfPE;
	public string HideSelfPE;
	public string AttackPE;
	public string ShowSelfSound;
	public string HideSelfSound;
	public string AttackSound;
	public string EscapeSound;

	public float StartLocalYMin=4.3f;
	public float StartLocalYMax=4.8f;
	public float ActAreaLocalYMin=2f;
	public float ActAreaLocalYMax=3.8f;
	public float HideTimeSecMin=2f;
	public float HideTimeSecMax=5f;

	public float WaitAfterShowSelf=2f;
	public float AttackIntervoleMin=0.6f;
	public float AttackIntervoleMax=1.2f;
	public float GoHideDelay=3f;
	public int AttackAmount = 3;

	public float EscapeDamagePercent = 0.34f;

	float _lastOnDamagePercent;

	public GameObject FocusGO;
	public GameObject ShootBullet;
	public EnemyBullet EB;

	public string FocusSound;

	public float FocusDelayTime=1.5f;
	public float FocusTime=3f;

	protected override void Start ()
	{
		base.Start ();

		float rdLocalY = Random.Range (StartLocalYMin, StartLocalYMax);
		transform.localPosition = new Vector3 (transform.localPosition.x, rdLocalY, transform.localPosition.z);
		ShowSelf (false);
	}

	public void ShowSelf(bool useRandomPosition=true)
	{
		ActState = EActState.Idle;
		if (useRandomPosition) {
			float rdLocalY = Random.Range (ActAreaLocalYMin, ActAreaLocalYMax);
			transform.localPosition = new Vector3 (transform.localPosition.x, rdLocalY, transform.localPosition.z);
		}
		if(!string.IsNullOrEmpty(ShowSelfPE))
		{
			SimpleParticleItem pti= MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(ShowSelfPE,	MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
			if(pti!=null)
			{
				pti.transform.position = transform.position;
				pti.PlayParticle();
			}
		}
		if (!string.IsNullOrEmpty (ShowSelfSound)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect (ShowSelfSound);
		}

		float totalTimeElapse = 0;

		// With a wait of 2, AttackAmount 3, intervals of 0.8 and 1.0 and FocusDelayTime 1.5,
		// attacks fire at 2 and 2.8, the focus at 5.3, the beam at 8.3 and HideSelf at 5.3 +
		// GoHideDelay 3 + FocusTime 3 = 11.3.
		for (int i = 0; i < AttackAmount; ++i) {
			if(i==0)
			{
				Invoke ("DoAttack", WaitAfterShowSelf);
			}
			else if(i==AttackAmount-1)
			{
				float rdAt = Random.Range (AttackIntervoleMin, AttackIntervoleMax);
				totalTimeElapse += rdAt;
				totalTimeElapse += FocusDelayTime;
				Invoke ("DoAttackShootFocus", WaitAfterShowSelf+totalTimeElapse);
			}
			else
			{
				float rdAt = Random.Range (AttackIntervoleMin, AttackIntervoleMax);
				totalTimeElapse += rdAt;
				Invoke ("DoAttack", WaitAfterShowSelf+totalTimeElapse);
			}
		}

		// Adding FocusTime makes GoHideDelay count from the moment the beam fires rather than from
		// the start of the focus.
		Invoke("HideSelf",WaitAfterShowSelf+totalTimeElapse+GoHideDelay+FocusTime);
	}

	public void ShowSelfAct()
	{
		ShowSelf (true);
	}

	public void DoAttack()
	{
		ActState = EActState.Attack;
		SAnimator.PlayAnimByName ("Attack");
		if(!string.IsNullOrEmpty(AttackPE))
		{
			SimpleParticleItem pti= MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(AttackPE,	MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
			if(pti!=null)
			{
				pti.transform.position = transform.position;
				pti.PlayParticle();
			}
		}
		if (!string.IsNullOrEmpty (AttackSound)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect (AttackSound);
		}
		SpawnChildrenAndWrap ();

		Invoke ("ResumeIdleAnim", 0.6f);
	}

	/// <summary>
	/// Unlike DoAttack, this schedules no ResumeIdleAnim, so ActState stays Attack until HideSelf.
	/// </summary>
	public void DoAttackShootFocus()
	{
		ActState = EActState.Attack;
		SAnimator.PlayAnimByName ("Attack");

		FocusGO.SetActive (true);

		if (!string.IsNullOrEmpty (FocusSound)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect (FocusSound);
		}

		Invoke ("DoAttackShootBeam", FocusTime);
	}

	public void DoAttackShootBeam()
	{
		FocusGO.SetActive (false);

		ShootBullet.SetActive (true);

		EB.gameObject.SetActive (true);

		// StopShootBeam turns off only ShootBullet; EB stays active until HideSelf turns it off.
		Invoke ("StopShootBeam", 1.2f);
	}

	protected void StopShootBeam()
	{
		ShootBullet.SetActive (false);
	}

	public void ResumeIdleAnim()
	{
		ActState = EActState.Idle;
		SAnimator.PlayAnimByName ("Move");
	}

	public void HideSelf()
	{
		ActState = EActState.Hidden;
		// Removes any pending attack, beam step or hide. It must run before the ShowSelfAct Invoke
		// below so that the reappearance survives.
		CancelInvoke ();
		SAnimator.PlayAnimByName ("Move");
		if(!string.IsNullOrEmpty(HideSelfPE))
		{
			SimpleParticleItem pti= MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(HideSelfPE,	MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
			if(pti!=null)
			{
				pti.transform.position = transform.position;
				pti.PlayParticle();
			}
		}
		if (!string.IsNullOrEmpty (HideSelfSound)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect (HideSelfSound);
		}
		transform.localPosition = new Vector3 (transform.localPosition.x, 99, transform.localPosition.z);
		MonoSingleton<GamePlayCtrl>.Instance.NeedUpdateLight ();

		// Stores the escape baseline; for example, HPMax 1000 with 700 left stores 0.3.
		int lostHP = HPMax - _hpCurrent;
		float lostPercent = (float)lostHP / HPMax;
		_lastOnDamagePercent = lostPercent;

		float rdShowTime = Random.Range (HideTimeSecMin, HideTimeSecMax);
		Invoke ("ShowSelfAct", rdShowTime);

		// The pending DoAttackShootBeam and StopShootBeam were cancelled above, so these objects
		// are switched off directly. Otherwise an escape mid-charge would leave them showing.
		FocusGO.SetActive (false);

		ShootBullet.SetActive (false);
		EB.gameObject.SetActive (false);
	}

	protected override void OnHit (Bullet bullet, Collider2D collision, bool DoOnHitPESE=true, bool useHitPercent=false, float hitPercent=1f, bool cancelRecordBullet = false)
	{
		base.OnHit (bullet, collision, true, false, 1f, false);
		if (HasDead ())
			return;
		if (ActState == EActState.Hidden)
			return;
		int lostHP = HPMax - _hpCurrent;
		float lostPercent = (float)lostHP / HPMax;
		float plusPercent = lostPercent - _lastOnDamagePercent;
		// From a baseline of 0.3, dropping to 340 HP adds 0.36 of loss, which meets 0.34 and
		// forces HideSelf.
		if (plusPercent >= EscapeDamagePercent) {
			_lastOnDamagePercent = lostPercent;
			if (!string.IsNullOrEmpty (EscapeSound)) {
				MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect (EscapeSound);
			}
			HideSelf ();
		}
	}


	public override void OnDead (Bullet bullet)
	{
		base.OnDead (bullet);
		// Cancels every scheduled attack, beam step and reappearance.
		CancelInvoke ();
	}
}
