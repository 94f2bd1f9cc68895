/*
 * A ghost enemy that vanishes and reappears facing a new way. Losing another HPLosePercentToFlash
 * of health, or staying inside a LightDetectArea for InLightDuration seconds, calls GoFlash.
 * GoFlash disables the collider, stops movement and fades the sprite out over one second. FlashEnd
 * then turns the wrap to a random angle, restarts movement, re-enables the collider and fades back
 * in. OnDead pauses whichever fade is running.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyBigGhost : EnemyMotherAndChildren
{
	public EActState ActState;

	public float InLightDuration = 2.5f;

	public float HPLosePercentToFlash = 0.3f;

	protected float _inLightStartAt;

	protected bool _needToCheckInLight;

	protected float _lastInjuredPercent;

	protected Tweener _flashTweener;

	protected override void Awake()
	{
		base.Awake();
		if (this.TheWrap == null)
		{
			GetComponentInParent<EnemyWrapBase>();
		}
	}

	protected override void OnHitNotDieDo(Bullet bullet)
	{
		float loseHPPercent = this.GetLoseHPPercent();
		// The loss is measured from the last flash, so a flash fires each time the lost share
		// grows by HPLosePercentToFlash; smaller gains in between do nothing.
		if (loseHPPercent - this._lastInjuredPercent >= this.HPLosePercentToFlash)
		{
			this._lastInjuredPercent = loseHPPercent;
			this.GoFlash();
		}
	}

	protected override void OnTriggerEnter2DDoOther(Collider2D collision)
	{
		if (!this.HasDead())
		{
			LightDetectArea lightArea = collision.GetComponent<LightDetectArea>();
			// Only the first entry starts the timer, so overlapping light areas keep the original
			// start time; leaving any of them clears the check.
			if (lightArea != null && !this._needToCheckInLight)
			{
				this._needToCheckInLight = true;
				this._inLightStartAt = Time.time;
			}
		}
	}

	protected void OnTriggerExit2D(Collider2D collision)
	{
		if (!this.HasDead())
		{
			LightDetectArea lightArea = collision.GetComponent<LightDetectArea>();
			if (lightArea != null)
			{
				this._needToCheckInLight = false;
			}
		}
	}

	protected override void OtherInUpdate()
	{
		base.OtherInUpdate();
		if (this._needToCheckInLight && Time.time >= this._inLightStartAt + this.InLightDuration)
		{
			this.GoFlash();
		}
	}

	public void GoFlash()
	{
		// This guard stops repeated triggers during the fade from restarting it.
		if (this.ActState == EActState.Flash)
		{
			return;
		}
		this.ActState = EActState.Flash;
		this._needToCheckInLight = false;
		this._collider.enabled = false;
		this.BodyMovement.StopMove();
		MonoSingleton<GamePlayCtrl>.Instance.NeedUpdateLight();
		this._flashTweener = this.SR.DOFade(0f, 1f).OnComplete(this.FlashEnd);
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("Enemy032Wooo", true);
	}

	public void FlashEnd()
	{
		this.ActState = EActState.Move;
		if (this.TheWrap != null)
		{
			this.TheWrap.transform.Rotate(new Vector3(0f, 0f, RandomUtil.RandomIdx(360, false)));
		}
		this.BodyMovement.StartMove();
		this._collider.enabled = true;
		this._flashTweener = this.SR.DOFade(1f, 0.3f);
	}

	public override void OnDead(Bullet bullet)
	{
		if (this._flashTweener != null)
		{
			this._flashTweener.Pause();
		}
		base.OnDead(bullet);
	}

	public enum EActState
	{
		Move,
		Flash
	}
}
