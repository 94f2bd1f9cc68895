/*
 * Runs a snake enemy that repeats a cycle of appearing, attacking and hiding, timed entirely by
 * Unity Invoke calls. ShowSelf schedules a series of DoAttack calls and one HideSelf. HideSelf
 * cancels every pending timer, parks the snake at local Y 99 and schedules ShowSelfAct to begin
 * the next cycle. OnHit forces an early HideSelf once the damage taken since the last hide reaches
 * EscapeDamagePercent.
 */
using UnityEngine;

public class EnemySnake : EnemyMotherAndChildren {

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

	/// <summary>
	/// Fraction of HPMax already lost at the last hide, used as the baseline so each escape needs a
	/// fresh EscapeDamagePercent of damage.
	/// </summary>
	float _lastOnDamagePercent;

	protected override void Start ()
	{
		base.Start ();

		float rdLocalY = Random.Range (StartLocalYMin, StartLocalYMax);
		transform.localPosition = new Vector3 (transform.localPosition.x, rdLocalY, transform.localPosition.z);
		// Passing false keeps the height rolled from the start range instead of re-rolling it
		// inside the act area.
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

		// Delays are cumulative. With AttackAmount 3, a wait of 2 and rolled intervals of 0.8 and
		// 1.0, attacks fire at 2, 2.8 and 3.8 seconds, and HideSelf fires at 3.8 + GoHideDelay 3 =
		// 6.8. With AttackAmount 0, no attack is scheduled and HideSelf fires at WaitAfterShowSelf
		// + GoHideDelay.
		for (int i = 0; i < AttackAmount; ++i) {
			if(i==0)
			{
				Invoke ("DoAttack", WaitAfterShowSelf);
			}
			else
			{
				float rdAt = Random.Range (AttackIntervoleMin, AttackIntervoleMax);
				totalTimeElapse += rdAt;
				Invoke ("DoAttack", WaitAfterShowSelf+totalTimeElapse);
			}
		}

		Invoke("HideSelf",WaitAfterShowSelf+totalTimeElapse+GoHideDelay);
	}

	/// <summary>
	/// Invoke calls a method by name with no arguments, so HideSelf schedules this wrapper to
	/// reappear at a random act-area height.
	/// </summary>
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

		// ActState is never Hidden during an attack, so hits taken then still count toward an
		// escape.
		Invoke ("ResumeIdleAnim", 0.6f);
	}

	public void ResumeIdleAnim()
	{
		ActState = EActState.Idle;
		SAnimator.PlayAnimByName ("Move");
	}

	public void HideSelf()
	{
		ActState = EActState.Hidden;
		// Drops the remaining attacks and the pending HideSelf. It must run before the ShowSelfAct
		// Invoke below, which it would otherwise cancel too.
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

		// For example, HPMax 1000 with 700 left stores 0.3 as the new baseline.
		int lostHP = HPMax - _hpCurrent;
		float lostPercent = (float)lostHP / HPMax;
		_lastOnDamagePercent = lostPercent;

		float rdShowTime = Random.Range (HideTimeSecMin, HideTimeSecMax);
		Invoke ("ShowSelfAct", rdShowTime);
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
		// From a baseline of 0.3, a drop to 340 HP gives 0.36 new loss, which meets 0.34 and
		// triggers the escape.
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
		// Stops any scheduled attack, hide or reappearance after death.
		CancelInvoke ();
	}
}
