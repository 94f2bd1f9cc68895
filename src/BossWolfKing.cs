/*
 * Runs a boss as a timed state machine driven by ActState. Start schedules ActionStart; from then
 * on OtherInUpdate, hit callbacks and Invoke timers move the boss through dash, jump, knock-back,
 * circle-run, run-out and summon. Each Do* method swaps the active pose (sprite, animator and
 * collider points), sets the move speed multiplier and direction, and records what comes next.
 * _hpAnchor holds the HP at the start of the current dash, so a hit only diverts a dash once
 * enough damage has built up. Lost-HP thresholds choose when a run-out ends in a summon instead of
 * a dash.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

public class BossWolfKing : EnemyBoss
{
	public enum EActState
	{
		None,
		Start,
		Dash,
		RunCircle,
		KnockBack,
		Jump,
		RunOut,
		Summon
	}

	public enum EMoveStyle
	{
		None,
		DashFromOut,
		DashShort,
		LeftRightJumpAndDash,
		RunCircle,
		SummonLittleWolf,
		SummonQueen
	}

	/// <summary>
	/// Selects the branch OtherInUpdate runs each frame. The Do* methods set it; OnHitNotDieDo only
	/// reacts while it is Dash.
	/// </summary>
	public EActState ActState;

	public EMoveStyle MoveStyle;

	public float RunOutY = 9.5f;

	public float StartActionDelay = 4f;

	public float StartEndY = 5.8f;

	/// <summary>
	/// DoActionDash reads this before overwriting it, so a dash that follows a circle run can skip
	/// the slow start.
	/// </summary>
	public EActState LastAct;

	public EActState RunOutNextDo;

	/// <summary>
	/// Set by DoRunOut from the moment the run-out starts, not when the boss arrives at RunOutY.
	/// With stayOutDuration 1.5, a trip that takes 2 s acts as soon as it arrives.
	/// </summary>
	protected float _nextActionDoAtTime;

	public float DashSpeedMulti = 16f;

	public int DashValidDamage = 250;

	public float RunOutSpeedMulti = 8f;

	public float JumpAirDuration = 0.3f;

	public float JumpLandDuration = 0.3f;

	public float KnockBackSpeedMulti = 5f;

	public Rotater CircleRunRotater;

	public float CircleRunSpeed = 5f;

	public float CircleRunDurationMin = 2.5f;

	public float CircleRunDurationMax = 4f;

	public float FirstSummonHPLosePercent = 0.3f;

	public float SecondSummonHPLosePercent = 0.6f;

	public float FirstSummonDuration = 15f;

	public float SecondSummonDuration = 20f;

	public EnemyWrapBoss TheWrap;

	public Movement TheMove;

	public GameObject FaceCoreStyleGO;

	public GameObject LandscapeStyleGO;

	public GameObject GoBackStyleGO;

	public PolygonCollider2D UsingPolygon;

	public PolygonCollider2D FaceCoreStylePolygon;

	public PolygonCollider2D LandscapeStylePolygon;

	public PolygonCollider2D GoBackStylePolygon;

	public Simple2DAnimator FaceCoreStyleAnimator;

	public Simple2DAnimator LandscapeStylenimator;

	public Simple2DAnimator GoBackStyleAnimator;

	protected float _startSpeed;

	/// <summary>
	/// HP at the start of the current dash or summon. OnHitNotDieDo measures damage from this value
	/// against DashValidDamage.
	/// </summary>
	protected float _hpLosePercentAnchor;

	protected int _hpAnchor;

	/// <summary>
	/// Counts jumps since the last run-out or knock-back. At 3, the next qualifying hit forces a
	/// knock-back.
	/// </summary>
	protected int _continuousJumpCnt;

	protected float _jumpNextDuration;

	protected float _jumpNextBackDistance;

	protected float _jumpNextSideAngle;

	protected EMoveStyle _jumpNextMoveStyle;

	/// <summary>
	/// Set when a landing schedules DoJumpAgain, so the next landing always dashes. This limits a
	/// chain to one extra jump.
	/// </summary>
	private bool _hasJumpAgain;

	protected EActState _afterKnockBackAction;

	protected EActState _afterRunCircleAction;

	protected int SummonIdx;

	public GameObject FirstSummonGO;

	public GameObject SecondSummonGO;

	public GameObject SecondSummonHardGO;

	[SerializeField]
	protected float _cameraShakeDuration = 0.2f;

	[SerializeField]
	protected float _cameraShakeForce = 0.18f;

	protected float _nextShakeTimeAt;

	protected float _nextStepSoundAt;

	protected override void Start()
	{
		base.Start();
		// Example: Hard arcade with HPMax 1000 becomes 1060 below, then 1060 - (int)(0.15*1060) =
		// 901 if the boss has never been killed.
		this._hpAnchor = this._hpCurrent;
		this._startSpeed = this.TheMove.VelocityValue;
		Invoke("ActionStart", this.StartActionDelay);
		// The tip shows 0.5 s before ActionStart fires.
		MonoSingleton<UICanvas>.Instance.CautionsCtrl.CheckAndShowTip("BossWolfKing", this.StartActionDelay - 0.5f);
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
		{
			this.DashSpeedMulti *= 0.85f;
		}
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			this.CircleRunSpeed *= 1.3f;
			this.HPMax += (int)(0.06f * this.HPMax);
			this._hpCurrent = this.HPMax;
		}
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2)
		{
			this.CircleRunSpeed *= 1.3f;
			this.HPMax += (int)(0.1f * this.HPMax);
			this._hpCurrent = this.HPMax;
		}
		// Applied after the difficulty scaling, so Normal arcade gets 16*0.85-4 = 9.6 and other
		// modes get 16-4 = 12.
		this.DashSpeedMulti -= 4f;
		int statNumber = GameStatistic.GetStatNumber(GameStatistic.EItem.BossWolfKingNormalKillCnt);
		if (statNumber == 0)
		{
			float reducePercent = 0.15f;
			this.HPMax -= (int)(reducePercent * this.HPMax);
			this._hpCurrent = this.HPMax;
			Debug.Log("Boss HP reduced:" + (int)(reducePercent * this.HPMax));
		}
	}

	/// <summary>
	/// Empty override: force hits get no response here, and the base is not called.
	/// </summary>
	protected override void OnBulletForceHitDo(Bullet bullet)
	{
	}

	/// <summary>
	/// The boss then walks until OtherInUpdate sees it at or below StartEndY, which calls
	/// ActionAfterStart.
	/// </summary>
	public void ActionStart()
	{
		this.ActState = EActState.Start;
		this.SAnimator = this.FaceCoreStyleAnimator;
		this.SAnimator.PlayAnimByName("Walk");
	}

	public void ActionAfterStart()
	{
		this.DoActionDash();
	}

	public void DoActionDash()
	{
		this.FaceCoreStyleGO.SetActive(true);
		this.LandscapeStyleGO.SetActive(false);
		this.GoBackStyleGO.SetActive(false);
		// Copies the style polygon's points into the single live collider so hit detection matches
		// the pose.
		this.UsingPolygon.points = this.FaceCoreStylePolygon.points;
		this.ActState = EActState.Dash;
		this.SR = this.FaceCoreStyleAnimator.SR;
		this.SAnimator = this.FaceCoreStyleAnimator;
		this.SAnimator.PlayAnimByName("Run");
		this.SR.transform.DOLocalRotate(Vector3.zero, 0.2f, RotateMode.Fast);
		// Resetting the anchor means only damage dealt during this dash counts towards
		// DashValidDamage.
		this._hpAnchor = this._hpCurrent;
		// A dash straight after a circle run keeps multiplier 1; any other starts at
		// DashSpeedMulti*0.2. OtherInUpdate then raises it by 0.6 per frame.
		if (this.LastAct == EActState.RunCircle)
		{
			this.BodyMovement.SetMoveSpeedMulti(1f);
		}
		else
		{
			this.BodyMovement.SetMoveSpeedMulti(this.DashSpeedMulti * 0.2f);
		}
		this.LastAct = this.ActState;
		this.TheMove.Direction = new Vector2(0f, -1f);
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("BossWolfKingDash", false);
	}

	public void DoRunOut(float stayOutDuration = 1f, EActState nextAction = EActState.Dash)
	{
		this.ActState = EActState.RunOut;
		this.UsingPolygon.points = this.GoBackStylePolygon.points;
		this.SR = this.GoBackStyleAnimator.SR;
		this.SAnimator = this.GoBackStyleAnimator;
		this.SAnimator.PlayAnimByName("Run");
		this.SR.transform.DOLocalRotate(new Vector3(0f, 0f, 180f), 0.2f, RotateMode.Fast);
		this.TheMove.Direction = new Vector2(0f, 1f);
		// Direction points up, away from the dash direction. OtherInUpdate stops the boss once it
		// reaches RunOutY.
		this.BodyMovement.SetMoveSpeedMulti(this.RunOutSpeedMulti);
		this._continuousJumpCnt = 0;
		this._nextActionDoAtTime = Time.time + stayOutDuration;
		this.RunOutNextDo = nextAction;
	}

	public void AfterRunOutDo()
	{
		if (this.RunOutNextDo == EActState.Dash)
		{
			// The random 0–360° turn of TheWrap sets where the next dash comes from.
			this.TheWrap.transform.Rotate(new Vector3(0f, 0f, UnityEngine.Random.Range(0f, 360f)));
			this.DoActionDash();
		}
		else if (this.RunOutNextDo == EActState.Summon)
		{
			this.DoActionSummon();
		}
	}

	public void DoRunOutAuto()
	{
		// This always sets a plain dash first. The checks below may then replace it with a summon.
		// Summons are only requested while SummonIdx is 0 or 1, matching the two durations in
		// DoActionSummon.
		this.DoRunOut(1.5f, EActState.Dash);
		if (this.GetLoseHPPercent() >= this.FirstSummonHPLosePercent && this.SummonIdx == 0)
		{
			this.DoRunOut(1.5f, EActState.Summon);
		}
		else if (this.GetLoseHPPercent() >= this.SecondSummonHPLosePercent && this.SummonIdx <= 1)
		{
			this.DoRunOut(1.5f, EActState.Summon);
		}
	}

	public void DoActionJump(float duration, float backDistance, float sideAngle, EMoveStyle moveStyle)
	{
		this.UsingPolygon.points = this.FaceCoreStylePolygon.points;
		this.ActState = EActState.Jump;
		this.LastAct = this.ActState;
		this.SR = this.FaceCoreStyleAnimator.SR;
		this.SAnimator = this.FaceCoreStyleAnimator;
		this.SAnimator.PlayAnimByName("JumpStart");
		this.SR.transform.localScale = new Vector3(1f, 1f, 1f);
		this.SR.transform.localEulerAngles = Vector3.zero;
		this._continuousJumpCnt++;
		// The boss stands still until PlayJumpAirAnim applies the stored jump values.
		this.BodyMovement.SetMoveSpeedMulti(0f);
		this._jumpNextDuration = duration;
		this._jumpNextBackDistance = backDistance;
		this._jumpNextSideAngle = sideAngle;
		this._jumpNextMoveStyle = moveStyle;
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("BossWolfKingJump", false);
	}

	public void PlayJumpAirAnim()
	{
		this.SAnimator.PlayAnimByName("JumpAir");
		if (this._jumpNextBackDistance > 0f)
		{
			// Moves the boss backward (up) by the stored distance over the air time.
			transform.DOLocalMoveY(transform.localPosition.y + this._jumpNextBackDistance, this._jumpNextDuration, false);
		}
		if (this._jumpNextSideAngle > 0f)
		{
			// The boss sweeps further when it is lower. With a side angle of 60, y 3.5 and RunOutY
			// 9.5: 60 + 5*6 = 90°, turned in a random direction.
			float sweepAngle = this._jumpNextSideAngle + 5f * (this.RunOutY - transform.localPosition.y);
			float sweepSign = 1f;
			if (RandomUtil.RandomIdx(1, true) == 0)
			{
				sweepSign = -1f;
			}
			this.TheWrap.transform.DORotate(new Vector3(0f, 0f, this.TheWrap.transform.eulerAngles.z + sweepSign * sweepAngle), this._jumpNextDuration, RotateMode.Fast);
		}
		Invoke("OnJumpLand", this._jumpNextDuration);
	}

	public void OnJumpLand()
	{
		this.SAnimator.PlayAnimByName("JumpLand");
		// Endless Lv1 always dashes after a landing. Endless Lv2 jumps again when RandomIdx(10,
		// false) is below 5, and Hard arcade when it is below 4, but never twice in a row.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv1)
			{
				this._hasJumpAgain = false;
				Invoke("DoMoveDashShort", this.JumpLandDuration);
			}
			else if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2)
			{
				if (!this._hasJumpAgain && RandomUtil.RandomIdx(10, false) < 5)
				{
					this._hasJumpAgain = true;
					Invoke("DoJumpAgain", this.JumpLandDuration);
				}
				else
				{
					this._hasJumpAgain = false;
					Invoke("DoMoveDashShort", this.JumpLandDuration);
				}
			}
		}
		else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade)
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
			{
				if (!this._hasJumpAgain && RandomUtil.RandomIdx(10, false) < 4)
				{
					this._hasJumpAgain = true;
					Invoke("DoJumpAgain", this.JumpLandDuration);
				}
				else
				{
					this._hasJumpAgain = false;
					Invoke("DoMoveDashShort", this.JumpLandDuration);
				}
			}
			else
			{
				this._hasJumpAgain = false;
				Invoke("DoMoveDashShort", this.JumpLandDuration);
			}
		}
	}

	public void DoJumpAgain()
	{
		// A shorter, smaller hop: 0.3*0.6 = 0.18 s in the air and 0.2 units back.
		this.DoActionJump(this.JumpAirDuration * 0.6f, 0.2f, UnityEngine.Random.Range(40f, 90f), EMoveStyle.None);
	}

	public void OnJumpLandEnd()
	{
	}

	public void DoActionKnockBack(EActState nextAction)
	{
		this.UsingPolygon.points = this.FaceCoreStylePolygon.points;
		this.ActState = EActState.KnockBack;
		this.LastAct = this.ActState;
		this.SR = this.FaceCoreStyleAnimator.SR;
		this.SAnimator = this.FaceCoreStyleAnimator;
		this.SAnimator.PlayAnimByName("KnockBack");
		this.SR.transform.localScale = new Vector3(1f, 1f, 1f);
		this.SR.transform.localEulerAngles = Vector3.zero;
		this._continuousJumpCnt = 0;
		this._afterKnockBackAction = nextAction;
		this.TheMove.Direction = new Vector2(0f, 1f);
		this.BodyMovement.SetMoveSpeedMulti(this.KnockBackSpeedMulti);
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("BossWolfKingHitBad", false);
	}

	/// <summary>
	/// Dispatches on the nextAction that DoActionKnockBack stored. Any value other than RunOut or
	/// RunCircle does nothing.
	/// </summary>
	public void DoAfterKnockBack()
	{
		if (this._afterKnockBackAction == EActState.RunOut)
		{
			this.DoRunOutAuto();
		}
		else if (this._afterKnockBackAction == EActState.RunCircle)
		{
			this.DoActionRunCircleAuto();
		}
	}

	public void DoActionKnockBackAuto()
	{
		// Only inside the band y 3.25 to 5.1 can a knock-back lead to a circle run (when
		// RandomIdx(10, false) is 7 or less). Outside the band it always leads to a run-out.
		if (transform.localPosition.y >= 3.25)
		{
			if (transform.localPosition.y <= 5.1)
			{
				if (RandomUtil.RandomIdx(10, false) <= 7)
				{
					this.DoActionKnockBack(EActState.RunCircle);
				}
				else
				{
					this.DoActionKnockBack(EActState.RunOut);
				}
				return;
			}
		}
		this.DoActionKnockBack(EActState.RunOut);
	}

	public float GetCircleRunSpeed()
	{
		return this.CircleRunSpeed;
	}

	public void DoActionRunCircle(float runDuration, EActState afterRun)
	{
		this.UsingPolygon.points = this.LandscapeStylePolygon.points;
		this.ActState = EActState.RunCircle;
		this.LastAct = this.ActState;
		this.SR = this.FaceCoreStyleAnimator.SR;
		this.SAnimator = this.FaceCoreStyleAnimator;
		this.SAnimator.PlayAnimByName("Run");
		this.SR.transform.localScale = new Vector3(1f, 1f, 1f);
		float tiltSign = 1f;
		if (RandomUtil.RandomIdx(1, true) == 0)
		{
			tiltSign = -1f;
		}
		this.SR.transform.DOLocalRotate(new Vector3(0f, 0f, 90f * tiltSign), 0.2f, RotateMode.Fast);
		// Drops the boss 1.2 units for the circle. OnCircleRunFinish raises it by 1.2 before a
		// dash, or by 0.5 before a run-out.
		transform.localPosition += new Vector3(0f, -1.2f, 0f);
		this.BodyMovement.SetMoveSpeedMulti(0f);
		this._afterRunCircleAction = afterRun;
		// The rotater spins opposite to the sprite's tilt sign.
		this.CircleRunRotater.Speed = this.GetCircleRunSpeed() * tiltSign * -1f;
		this.CircleRunRotater.State = Rotater.EState.Running;
		Invoke("OnCircleRunFinish", runDuration);
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("BossWolfKingCircleRun", false);
	}

	public void OnCircleRunFinish()
	{
		this.CircleRunRotater.State = Rotater.EState.Idle;
		if (this._afterRunCircleAction == EActState.RunOut)
		{
			transform.localPosition += new Vector3(0f, 0.5f, 0f);
			this.DoRunOutAuto();
		}
		else if (this._afterRunCircleAction == EActState.Dash)
		{
			transform.localPosition += new Vector3(0f, 1.2f, 0f);
			this.DoActionDash();
		}
	}

	public void DoActionRunCircleAuto()
	{
		EActState nextAction = EActState.Dash;
		// Picks a run-out when RandomIdx(100, true) is 40 or less, otherwise a dash.
		if (RandomUtil.RandomIdx(100, true) <= 40)
		{
			nextAction = EActState.RunOut;
		}
		this.DoActionRunCircle(UnityEngine.Random.Range(this.CircleRunDurationMin, this.CircleRunDurationMax), nextAction);
	}

	public void DoActionSummon()
	{
		this.UsingPolygon.points = this.FaceCoreStylePolygon.points;
		this.ActState = EActState.Summon;
		this.LastAct = this.ActState;
		this.SR = this.FaceCoreStyleAnimator.SR;
		this.SAnimator = this.FaceCoreStyleAnimator;
		this.SR.transform.localScale = new Vector3(1f, 1f, 1f);
		this.SR.transform.localEulerAngles = Vector3.zero;
		this._hpAnchor = this._hpCurrent;
		// Parks the boss far off the play field (y 99) while the summoned wolves are active.
		// DoSummonFinish brings it back to RunOutY.
		transform.localPosition = new Vector3(0f, 99f, 0f);
		if (this.SummonIdx == 0)
		{
			Invoke("DoSummonFinish", this.FirstSummonDuration);
		}
		else if (this.SummonIdx == 1)
		{
			Invoke("DoSummonFinish", this.SecondSummonDuration);
		}
		// The larger threshold is checked first. A boss that has already lost 60% gets the second
		// group even on its first summon.
		if (this.GetLoseHPPercent() >= this.SecondSummonHPLosePercent)
		{
			if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade)
			{
				if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal)
				{
					this.SecondSummonGO.SetActive(true);
				}
				else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
				{
					this.SecondSummonHardGO.SetActive(true);
				}
			}
			else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
			{
				if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv1)
				{
					this.SecondSummonGO.SetActive(true);
				}
				else if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2)
				{
					this.SecondSummonHardGO.SetActive(true);
				}
			}
			UICautionsCtrl.SetCautionNeverShow("BossWolfKing");
		}
		else if (this.GetLoseHPPercent() >= this.FirstSummonHPLosePercent)
		{
			this.FirstSummonGO.SetActive(true);
		}
		// After this increment, the next summon uses SecondSummonDuration.
		this.SummonIdx++;
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("BossWolfKingSummon", false);
	}

	public void DoSummonFinish()
	{
		transform.localPosition = new Vector3(0f, this.RunOutY, 0f);
		this.DoActionDash();
	}

	public void DoMoveDashFromOut()
	{
		this._hpAnchor = this._hpCurrent;
		this.MoveStyle = EMoveStyle.DashFromOut;
		this.DoActionDash();
	}

	public void DoMoveDashShort()
	{
		this._hpAnchor = this._hpCurrent;
		this.MoveStyle = EMoveStyle.DashShort;
		this.DoActionDash();
	}

	public void DoMoveLeftRightJumpAndDash()
	{
	}

	protected override void OnHitNotDieDo(Bullet bullet)
	{
		// Damage taken since the last anchor reset. Example: anchor 3000 and current 2740 gives
		// 260, which is at least 250, so a dash is interrupted.
		int deltaHP = this._hpAnchor - this._hpCurrent;
		Debug.Log("deltaHP = " + deltaHP + ", ActState = " + this.ActState);
		if (this.ActState == EActState.Dash && deltaHP >= this.DashValidDamage)
		{
			// Interrupts with a knock-back when RandomIdx(2, true) is 0 or after three jumps;
			// otherwise the boss jumps.
			if (RandomUtil.RandomIdx(2, true) == 0 || this._continuousJumpCnt >= 3)
			{
				this.DoActionKnockBackAuto();
			}
			else
			{
				float fromDist = 0f;
				if (transform.localPosition.y <= 3.3f)
				{
					// A low boss jumps back at least far enough to land near y 4.2. At y 3.0, the
					// back distance is drawn from 1.2 to 1.5.
					fromDist = 4.2f - transform.localPosition.y;
				}
				this.DoActionJump(this.JumpAirDuration, UnityEngine.Random.Range(fromDist, 1.5f), UnityEngine.Random.Range(40f, 90f), EMoveStyle.None);
			}
		}
	}

	protected override void OtherInUpdate()
	{
		base.OtherInUpdate();
		if (this.HasDead())
		{
			return;
		}
		if (this.ActState == EActState.Start)
		{
			if (transform.localPosition.y <= this.StartEndY)
			{
				this.ActionAfterStart();
			}
		}
		else if (this.ActState == EActState.Dash)
		{
			// Adds 0.6 while below the cap, so the result can pass it. With the Normal cap of 9.6:
			// 1.92 + 13*0.6 = 9.72.
			if (this.BodyMovement.GetMoveSpeedMulti() < this.DashSpeedMulti)
			{
				this.BodyMovement.SetMoveSpeedMulti(this.BodyMovement.GetMoveSpeedMulti() + 0.6f);
			}
		}
		else if (this.ActState == EActState.RunOut && transform.localPosition.y >= this.RunOutY)
		{
			// Re-zeroed every frame while the boss waits at the top, so it holds still until
			// _nextActionDoAtTime.
			this.BodyMovement.SetMoveSpeedMulti(0f);
			if (Time.time >= this._nextActionDoAtTime)
			{
				this.AfterRunOutDo();
			}
		}
		// While running, this starts a new shake as each one ends, every _cameraShakeDuration
		// seconds.
		if (Time.time >= this._nextShakeTimeAt && (this.ActState == EActState.Dash || this.ActState == EActState.RunCircle || this.ActState == EActState.RunOut))
		{
			this._nextShakeTimeAt = Time.time + this._cameraShakeDuration;
			Camera.main.DOShakePosition(this._cameraShakeDuration, this._cameraShakeForce, 10, 90f, true);
		}
		if (Time.time >= this._nextStepSoundAt && (this.ActState == EActState.Dash || this.ActState == EActState.RunCircle || this.ActState == EActState.RunOut))
		{
			// Footsteps repeat at random 0.15–0.25 s gaps while running.
			this._nextStepSoundAt = Time.time + UnityEngine.Random.Range(0.15f, 0.25f);
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("BossWolfKingStep", true);
		}
	}

	public override void OnTouchPlayer()
	{
		// After contact the boss retreats through DoRunOutAuto, and ResumeMovement is scheduled
		// 0.1 s later.
		Invoke("ResumeMovement", 0.1f);
		this.DoRunOutAuto();
	}

	public override void OnDead(Bullet bullet)
	{
		base.OnDead(bullet);
		this.CircleRunRotater.State = Rotater.EState.Idle;
		// Drops every pending Invoke, such as OnJumpLand, OnCircleRunFinish or DoSummonFinish, so
		// none can move the boss after death.
		CancelInvoke();
	}
}
