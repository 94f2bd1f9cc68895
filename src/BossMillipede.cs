/*
 * Runs a boss enemy whose segmented body rises out of and sinks back into ground holes, moving
 * through timed attack phases. Most steps are queued with Unity's Invoke by method name and run
 * later on this component, and crossings move with DOTween. Start plays an entrance and then
 * begins a two-point drilling burst. Each burst stores a flag that its queued follow-up reads
 * later to pick venom breaths or the tired phase, and venom breaths in turn pick the next burst
 * from the share of HP lost. The shared cursors _toShowIdx and _toHideIdx step through
 * SM.BodyParts, so each phase resets them before it queues show or hide calls.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BossMillipede : EnemyBoss {

	/// <summary>
	/// Phase values; the shown code assigns Start, TwoPointsDrilling, OnePointsDrilling,
	/// VenomBreath and Tired.
	/// </summary>
	public enum EActState
	{
		None,
		Start,
		ComeOutDash,
		TwoPointsDrilling,
		OnePointsDrilling,
		Tired,
		VenomBreath,
		CircleIn,
		RunOut
	}
	/// <summary>
	/// The two venom-breath checks run each frame and on each hit, and they only act while this
	/// equals VenomBreath.
	/// </summary>
	public EActState ActState;
	/// <summary>
	/// Set to TwoPointsDrilling by each crossing, but set to OnePointsDrilling only by
	/// MultiOnePointDrilling. A single one-point drill queued between venom breaths leaves it
	/// unchanged. DoNextActionAfterVenomBreath reads it so that Normal and Fast modes alternate
	/// burst types.
	/// </summary>
	public EActState LastDrillingType;

	public enum EModeState
	{
		Normal,
		Fast,
		Crazy
	}
	/// <summary>
	/// Assigned when DoNextActionAfterVenomBreath or DoNextActionAfterTired picks the next burst.
	/// </summary>
	public EModeState ModeState;

	public string ComeOutShortPE;
	public string ComeOutSound;
	/// <summary>
	/// Template that the CloneSmokeAtPosSet methods clone once for each puff.
	/// </summary>
	public GameObject ComeOutSmokePE;

	public string EnterSound;
	public string TiredSound;

	public string VenomBreathFocusSound;
	public string VenomBreathReleaseSound;

	public string HurtSound;

	/// <summary>
	/// Cursors into SM.BodyParts. Each Show/Hide call acts on the current index and then moves it
	/// by one, stopping at either end of the list.
	/// </summary>
	protected int _toShowIdx;
	protected int _toHideIdx;

	public SnakeMovement SM;

	/// <summary>
	/// Template cloned by SpawnAGroundHole; the clone also takes its name.
	/// </summary>
	public EnemyWrapBase GroundHole;

	/// <summary>
	/// Delay between successive ShowNextPart or HideNextPart calls queued by the Continous methods.
	/// ActionTwoPointsDrilling recomputes it from _crossSpeed for each crossing.
	/// </summary>
	protected float _partDispInterval = 0.1f;

	public Movement MV;

	/// <summary>
	/// Damage taken since the boss emerged that cancels a venom breath during its focus stage; see
	/// VenomBreathOnHitCheck.
	/// </summary>
	public int VenomBreathFailHitHp = 1000;

	public float VenomBreathFocusDuration = 2f;
	/// <summary>
	/// Time.time when the focus stage began; the focus ends VenomBreathFocusDuration seconds later.
	/// </summary>
	protected float _venomBreathFocusStartTime;

	public GameObject VenomBreathFocusPE;
	public GameObject VenomBreathReleasePE;
	public EnemyBullet VenomBreathReleaseBullet;

	public GameObject TiredPE;

	public float StartActionDelay = 1f;

	/// <summary>
	/// Enabled by Start only in Hard arcade or the second endless boss stage.
	/// </summary>
	public GameObject HardSpawnGO;

	/// <summary>
	/// While true, OtherInUpdate keeps the head see-through and non-colliding every frame. A
	/// crossing sets it for its overshoot leg and clears it when that leg ends.
	/// </summary>
	protected bool _needHideHead;

	/// <summary>
	/// Set to 1, 2 or 3 by the Normal, Fast and Crazy two-point wrappers.
	/// DoActionAfterTwoPointDrilling reads it once the burst's last timer fires.
	/// </summary>
	protected int _nextActionFlagAfterTPD;

	/// <summary>
	/// 一级两点打洞, 单点X速度, 单秒格子数, 移回总长度/速度
	/// </summary>
	protected float _crossSpeed = 1f;

	/// <summary>
	/// Null or empty names are skipped, so an unset inspector field plays nothing.
	/// </summary>
	public void PlaySound(string soundStr)
	{
		if (!string.IsNullOrEmpty(soundStr)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(soundStr, true);
		}
	}

	/// <summary>
	/// Gets a pooled particle item under the GamePlay transform, moves it to the given position and
	/// plays it. An empty name or a null item does nothing.
	/// </summary>
	public void PlayPE(string PEName, Vector3 position)
	{
		if (!string.IsNullOrEmpty(PEName)) {
			SimpleParticleItem si = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(PEName, MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
			if (si != null) {
				si.transform.position = position;
				si.PlayParticle();
			}
		}
	}

	/// <summary>
	/// Invoke cannot pass arguments, so each queued clone reads its position from one of these
	/// fields when it fires. Set 0 is used for entry smoke and set 1 for exit smoke, so the two run
	/// independently.
	/// </summary>
	protected Vector3 _smokePosSet0;
	protected Vector3 _smokePosSet1;

	/// <summary>
	/// Spawns one puff now and queues the rest 0.6 s apart. The count is round(9 / _crossSpeed):
	/// speed 3 gives 3 puffs at 0, 0.6 and 1.2 s, and speed 10 gives round(0.9) = 1, the immediate
	/// puff only. Pending puffs read the position field when they fire, so a later call for the
	/// same set moves them.
	/// </summary>
	public void CreateSmokeAtPoint(Vector3 position, int setId)
	{
		float smokeInterval = 0.6f;

		// System.Math.Round rounds halves to even by default, so speed 6 gives 9/6 = 1.5, which
		// rounds to 2 puffs.
		int smokeCnt = (int)System.Math.Round(9/_crossSpeed);

		if (setId == 0) {
			_smokePosSet0 = position;

			CloneSmokeAtPosSet0();
			for (int i = 1; i < smokeCnt; i++) {
				Invoke("CloneSmokeAtPosSet0", i * smokeInterval);
			}
		} else {
			_smokePosSet1 = position;

			CloneSmokeAtPosSet1();
			for (int i = 1; i < smokeCnt; i++) {
				Invoke("CloneSmokeAtPosSet1", i * smokeInterval);
			}
		}
	}
	public void CloneSmokeAtPosSet0()
	{
		// Each puff is a new instance under this boss's parent and is left active.
		GameObject go = Instantiate(ComeOutSmokePE, transform.parent);
		go.transform.position = _smokePosSet0;
		go.SetActive(true);
	}
	public void CloneSmokeAtPosSet1()
	{
		GameObject go = Instantiate(ComeOutSmokePE, transform.parent);
		go.transform.position = _smokePosSet1;
		go.SetActive(true);
	}

	/// <summary>
	/// Places a hole wrapper under the enemy parent with its enemy child at local (0, distance).
	/// The wrapper is then turned about Z so that the child lands at spawPosition relative to the
	/// wrapper's origin. Example: (2, 0) gives a local y of 2, an unsigned angle of 90 and dir -1;
	/// turning -90 degrees maps local (0, 2) to (2, 0).
	/// </summary>
	public void SpawnAGroundHole(Vector3 spawPosition, float HoleSpawnStartDelay = 3f, float spawnDurationMin = 2f, float spawnDurationMax = 3.5f)
	{
		GameObject go = Instantiate(GroundHole.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform);
		go.name = GroundHole.name;

		EnemyWrapBase ew = go.GetComponent<EnemyWrapBase>();
		if (ew != null) {
			// Each hole gets a fresh monster index from IdxMgr.
			ew.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
			ew.TheEnemy.transform.localPosition = new Vector3(0f, spawPosition.magnitude, ew.TheEnemy.transform.localPosition.z);
			ew.TheEnemy.gameObject.SetActive(true);
		}

		float dir = 1;
		// Vector2.Angle is unsigned (0 to 180), so the sign comes from x. For any non-NaN y one of
		// the two y tests holds, so dir is -1 exactly when x > 0, which turns the wrapper
		// clockwise toward the right half.
		if (spawPosition.x > 0 && spawPosition.y >= 0 || spawPosition.x > 0 && spawPosition.y <= 0) {
			dir = -1;
		}
		go.transform.Rotate(0f, 0f, dir * Vector2.Angle(new Vector2(0f, 1f), spawPosition));

		if (ew != null) {
			// The delay and spawn-duration range are copied onto the hole before the wrapper is
			// activated.
			EnemyGroundHole eh = ew.TheEnemy as EnemyGroundHole;
			eh.SpawnStartDelay = HoleSpawnStartDelay;
			eh.SpawnDurationMin = spawnDurationMin;
			eh.SpawnDurationMax = spawnDurationMax;
		}

		go.SetActive(true);


		// Each hole also gives the main camera a 0.3 s shake of strength 0.25.
		Camera.main.DOShakePosition(0.3f, 0.25f);
	}
	public void SetNoMove()
	{
		// Holds the body still with a speed multiplier of 0; ResumeMove sets it back to 1.
		BodyMovement.SetMoveSpeedMulti(0f);
	}

	public void ResumeMove()
	{
		BodyMovement.SetMoveSpeedMulti(1f);
	}

	public void MoveBack()
	{
		// MV moves toward local +y here and toward -y in MoveForward; the emerge phases use
		// forward and the retreats use back.
		MV.Direction = new Vector2(0f, 1f);
	}

	public void MoveForward()
	{
		MV.Direction = new Vector2(0f, -1f);
	}

	/// <summary>
	/// Index 0 also restores the head's opaque color, collider and physics, which pairs with
	/// HideNextPart at index 0. The cursor stops at the last index, so extra calls re-show the last
	/// part. Example: three calls from 0 show parts 0, 1 and 2 and leave the cursor at 3.
	/// </summary>
	public void ShowNextPart()
	{
		if (_toShowIdx < SM.BodyParts.Count) {
			SM.BodyParts [_toShowIdx].gameObject.SetActive (true);

			if (_toShowIdx == 0) {
				SR.color = new Color (1f, 1f, 1f, 1f);
				if (_collider != null) {
					_collider.enabled = true;
				}
				_rgdBody.simulated = true;
			}
		}
		if (_toShowIdx < SM.BodyParts.Count - 1) {
			_toShowIdx++;
		}
	}

	/// <summary>
	/// Walks down and stays at 0, so extra calls keep re-activating part 0.
	/// </summary>
	public void ShowNextPartReverse()
	{
		if (_toShowIdx >= 0) {
			SM.BodyParts [_toShowIdx].gameObject.SetActive (true);
		}
		if (_toShowIdx > 0) {
			_toShowIdx--;
		}
	}

	/// <summary>
	/// In forward mode it queues one ShowNextPart for each index from the cursor up to endIdx, with
	/// a delay of _partDispInterval × (index + 1). With the cursor at 0, 8 parts and an interval of
	/// 0.24 s, the calls land at 0.24 s through 1.92 s. The delay uses the absolute index, so
	/// starting at cursor 3 puts the first call at 4 × interval.
	/// </summary>
	public void ShowContinous(bool isReverse = false, int endIdx = -1)
	{
		if (isReverse) {
			if (endIdx == -1) {
				endIdx = 0;
			}
		} else {
			if (endIdx == -1) {
				endIdx = SM.BodyParts.Count;
			}
			for (int i = _toShowIdx; i < endIdx; i++) {
				Invoke("ShowNextPart", _partDispInterval * (i + 1));
			}
		}
	}

	public void HideHead()
	{
		// Deactivates the part at the hide cursor without moving the cursor.
		SM.BodyParts [_toHideIdx].gameObject.SetActive (false);
	}

	/// <summary>
	/// At index 0 the part object stays active. Instead SR.color goes fully transparent and the
	/// collider and physics are turned off, which ShowNextPart reverses. Other indices are
	/// deactivated. The cursor stops at the last index.
	/// </summary>
	public void HideNextPart()
	{
		if (_toHideIdx < SM.BodyParts.Count) {
			if (_toHideIdx == 0) {
				SR.color = new Color(0f, 0f, 0f, 0f);
				if(_collider != null) {
					_collider.enabled = false;
				}
				_rgdBody.simulated = false;
			} else {
				SM.BodyParts [_toHideIdx].gameObject.SetActive (false);
			}
		}
		if (_toHideIdx < SM.BodyParts.Count - 1) {
			_toHideIdx++;
		}
	}

	/// <summary>
	/// Unlike HideNextPart, index 0 is deactivated here. The retreats set the cursor to the highest
	/// shown part first. Example: with _toHideIdx = 2, three calls hide 2, 1 and 0, and the cursor
	/// ends at 0.
	/// </summary>
	public void HideNextPartReverse()
	{
		if(_toHideIdx >= 0) {
			SM.BodyParts [_toHideIdx].gameObject.SetActive (false);
		}
		if (_toHideIdx > 0) {
			_toHideIdx--;
		}
	}

	/// <summary>
	/// The forward case works like ShowContinous, queuing HideNextPart from the hide cursor at
	/// _partDispInterval × (index + 1).
	/// </summary>
	public void HideContinous(bool isReverse = false, int endIdx = -1)
	{
		if (isReverse) {
			if (endIdx == -1) {
				endIdx = 0;
			}
		} else {
			if (endIdx == -1) {
				endIdx = SM.BodyParts.Count;
			}
			for (int i = _toHideIdx; i < endIdx; i++) {
				Invoke("HideNextPart", _partDispInterval * (i + 1));
			}
		}
	}

	/// <summary>
	/// True once at least 33% of HP is lost. CanCrazy needs 66%, so any boss that can go Crazy can
	/// also go Fast.
	/// </summary>
	public bool CanFast()
	{
		if (GetLoseHPPercent () >= 0.33f) {
			return true;
		}
		return false;
	}

	public bool CanCrazy()
	{
		if (GetLoseHPPercent () >= 0.66f) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// ActionStart is queued before the HP changes below, and its first venom breath is well after
	/// them, so the breath's HP snapshot sees the final HP.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		ActionStart();

		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard) {
			// The boost is truncated to int and _hpCurrent is refilled so the boss starts at full
			// health.
			HPMax += (int)(0.05f * HPMax);
			_hpCurrent = HPMax;

			HardSpawnGO.SetActive(true);
		} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2) {
			HPMax += (int)(0.08f * HPMax);
			_hpCurrent = HPMax;

			HardSpawnGO.SetActive(true);
		}

		// With no recorded normal kills, 15% of the possibly boosted maximum is then removed.
		// Example: HPMax 10000 in Hard arcade becomes 10500, then 10500 − 1575 = 8925.
		int killCnt = GameStatistic.GetStatNumber(GameStatistic.EItem.BossMillipedeNormalKillCnt);
		if (killCnt == 0) {
			float per = 0.15f;
			HPMax -= (int)(per * HPMax);
			_hpCurrent = HPMax;
			Debug.Log("Boss HP reduced:" + (int)(per * HPMax));
		}
	}

	protected override void OtherInUpdate()
	{
		base.OtherInUpdate();

		// While the overshoot leg of a crossing runs, the hidden head state is applied again
		// whenever its alpha rises above 0.01.
		if (_needHideHead) {
			if (SR.color.a > 0.01f) {
				SR.color = new Color(0f, 0f, 0f, 0f);
				if(_collider != null) {
					_collider.enabled = false;
				}
				_rgdBody.simulated = false;
			}
		}

		// Runs every frame so the focus timeout is checked even when no hits land.
		VenomBreathUpdateCheck();
	}

	protected override void OnHitNotDieDo(Bullet bullet)
	{
		// The only reaction to a survivable hit here is the venom-breath fail check.
		VenomBreathOnHitCheck();
	}

	/// <summary>
	/// Empty on purpose in this class: bullet force hits trigger nothing.
	/// </summary>
	protected override void OnBulletForceHitDo(Bullet bullet)
	{
	}

	public override void OnDead(Bullet bullet)
	{
		base.OnDead(bullet);

		// Stops every pending Invoke on this component, so queued phases, part shows and hides and
		// smoke puffs do not run after death.
		CancelInvoke();
	}

	/// <summary>
	/// Entrance timeline: all parts hidden, a hole with a 5 s delay, a stop at 0.8 s and parts 0 to
	/// 2 shown at 0, 0.25 and 0.5 s. At 2.2 s it reverses and resumes, parts 2, 1 and 0 hide at
	/// 2.45, 2.7 and 2.95 s, and the first drilling burst begins at 4.5 s.
	/// </summary>
	public void ActionStart()
	{
		ActState = EActState.Start;

		for (int i = 0; i < SM.BodyParts.Count; i++) {
			SM.BodyParts[i].gameObject.SetActive(false);
		}
		SpawnAGroundHole(transform.position, 5f, 2f, 3.5f);

		SAnimator.PlayAnimByName("Start");

		Invoke("SetNoMove", 0.8f);

		ShowNextPart();
		Invoke("ShowNextPart", 0.25f);
		Invoke("ShowNextPart", 0.5f);

		Invoke("PlayEnterSound", 0.6f);

		Invoke("MoveBack", 2.2f);
		Invoke("ResumeMove", 2.2f);

		// The entrance showed three parts, so hiding starts at index 2 and walks down to 0.
		_toHideIdx = 2;
		Invoke("HideNextPartReverse", 2.45f);
		Invoke("HideNextPartReverse", 2.7f);
		Invoke("HideNextPartReverse", 2.95f);

		Invoke("DoNextActionAfterStart", 4.5f);
	}

	public void PlayEnterSound()
	{
		PlaySound(EnterSound);
	}

	public void DoNextActionAfterStart()
	{
		// The first burst after the entrance is always the Normal two-point one.
		NormalMultiTwoPointDrilling();
	}

	public void NormalMultiTwoPointDrilling()
	{
		// 6 crossings at speed 3, gaps of 6 to 8 s and a 4 s end delay. Fast uses 4 crossings at
		// speed 6, and Crazy uses 7 at speed 10.
		MultiTwoPointDrilling(6, 3f, 6f, 8f, 4f);

		// Setting the flag after the call is fine because the follow-up that reads it is queued,
		// not run now.
		_nextActionFlagAfterTPD = 1;
	}

	public void FastMultiTwoPointDrilling()
	{
		MultiTwoPointDrilling(4, 6f, 2.5f, 4.5f, 3f);

		_nextActionFlagAfterTPD = 2;
	}

	public void CrazyMultiTwoPointDrilling()
	{
		MultiTwoPointDrilling(7, 10f, 1.2f, 1.6f, 5.5f);

		_nextActionFlagAfterTPD = 3;
	}

	/// <summary>
	/// The first crossing starts now, and times − 1 more are queued at running totals of random
	/// gaps, with the follow-up after the last gap plus endDelay. Example: Normal gaps 7, 6, 8, 7,
	/// 6 start crossings at 0, 7, 13, 21, 28 and 34 s, and the follow-up at 38 s.
	/// </summary>
	public void MultiTwoPointDrilling(int times, float speed, float intervalMin, float intervalMax, float endDelay)
	{
		// Set before any crossing starts, so every crossing in this burst and its smoke count use
		// the same speed.
		_crossSpeed = speed;

		ActionTwoPointsDrilling();

		float delayTotal = 0f;
		for (int i = 1; i < times; i++) {
			float delay = UnityEngine.Random.Range(intervalMin, intervalMax);
			Invoke("ActionTwoPointsDrilling", delayTotal + delay);

			delayTotal += delay;
		}

		Invoke("DoActionAfterTwoPointDrilling", delayTotal + endDelay);
	}

	public void ActionTwoPointsDrilling()
	{
		ActState = EActState.TwoPointsDrilling;
		LastDrillingType = EActState.TwoPointsDrilling;

		// Clears any overshoot-leg hiding left from an earlier crossing, so the head can show at
		// the new start point.
		_needHideHead = false;

		Vector2[] ret = GetTwoDrillingPoints();
		Vector2 startPoint = ret[0];
		Vector2 endPoint = ret[1];

		SetNoMove();

		SAnimator.PlayAnimByName("Move");

		transform.position = startPoint;
		// Up points away from the end point, so the body's front faces backward along its path
		// toward the end point.
		Vector2 dir = ((Vector2)transform.position - endPoint).normalized;
		transform.up = dir;

		// Both cursors restart at the head so showing and hiding walk the whole body from the
		// front.
		_toShowIdx = 0;
		_toHideIdx = 0;

		float distance = Vector2.Distance(endPoint, startPoint);

		float bodyLen = 5f;
		// Spreads the body's appearance over bodyLen / speed seconds. Example: speed 3 and 8 parts
		// give 5 / 3 / 7 ≈ 0.238 s per part. Needs at least two body parts.
		_partDispInterval = bodyLen / _crossSpeed / (SM.BodyParts.Count -1);

		ShowContinous();

		CreateSmokeAtPoint(transform.position, 0);

		float spawnDelay = 1.3f;
		// Ground holes spawn only in Normal or Hard arcade and in the two endless boss stages; any
		// other mode opens no holes while drilling. Each hole waits for the body to finish passing
		// (bodyLen / speed) plus 1.3 s; at speed 3 that is about 2.97 s.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal) {
			SpawnAGroundHole(transform.position, (bodyLen / _crossSpeed) + spawnDelay, 2f, 3.5f);
		} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard) {
			SpawnAGroundHole(transform.position, (bodyLen / _crossSpeed) + spawnDelay, 2f, 4.2f);
		}

		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv1) {
			SpawnAGroundHole(transform.position, (bodyLen / _crossSpeed) + spawnDelay, 2f, 3.5f);
		} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2) {
			SpawnAGroundHole(transform.position, (bodyLen / _crossSpeed) + spawnDelay, 2f, 4.2f);
		}

		// Linear move taking distance / speed seconds, e.g. 6 units at speed 3 take 2 s. On
		// arrival it opens holes at the end point, starts hiding from the head and puffs exit
		// smoke. It then overshoots by the same vector for the same time with the head kept
		// hidden, and clears the flag when that leg ends.
		transform.DOMove(endPoint, distance/_crossSpeed).SetEase(Ease.Linear).OnComplete(() => {

			if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal) {
				SpawnAGroundHole(transform.position, (bodyLen / _crossSpeed) + spawnDelay, 2f, 3.5f);
			} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard) {
				SpawnAGroundHole(transform.position, (bodyLen / _crossSpeed) + spawnDelay, 2f, 4.2f);
			}

			if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv1) {
				SpawnAGroundHole(transform.position, (bodyLen / _crossSpeed) + spawnDelay, 2f, 3.5f);
			} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2) {
				SpawnAGroundHole(transform.position, (bodyLen / _crossSpeed) + spawnDelay, 2f, 4.2f);
			}

			HideContinous();

			CreateSmokeAtPoint(transform.position, 1);

			_needHideHead = true;

			transform.DOMove(endPoint + (endPoint - startPoint), distance/_crossSpeed).SetEase(Ease.Linear).OnComplete(() => {

				_needHideHead = false;
			});
		});
	}

	/// <summary>
	/// Flags other than 1, 2 and 3, including the initial 0, start nothing.
	/// </summary>
	public void DoActionAfterTwoPointDrilling()
	{
		if (_nextActionFlagAfterTPD == 1) {
			NormalMultiVenomBreath();
		} else if (_nextActionFlagAfterTPD == 2) {
			FastMultiVenomBreath();
		} else if (_nextActionFlagAfterTPD == 3) {
			ActionTired();
		}
	}

	/// <summary>
	/// Remaining extra breaths. Each follow-up decrements it before starting another, so a start
	/// value of 5 gives 6 breaths in total.
	/// </summary>
	protected int _continouseVenomBreathCnt;
	/// <summary>
	/// HP when the boss emerged for the current breath; VenomBreathOnHitCheck measures damage
	/// against it.
	/// </summary>
	protected int _hpOnVenomBreath;

	/// <summary>
	/// Same role as _nextActionFlagAfterTPD, but set by the one-point wrappers and read by
	/// DoActionAfterOnePointDrilling.
	/// </summary>
	protected int _nextActionFlagAfterOPD;

	/// <summary>
	/// 整个身家攻击过程
	/// </summary>
	public void NormalMultiVenomBreath()
	{
		_continouseVenomBreathCnt = 5;
		ActionVenomBreath();
	}

	public void FastMultiVenomBreath()
	{
		// 4 extra breaths, so 5 in total.
		_continouseVenomBreathCnt = 4;
		ActionVenomBreath();
	}

	/// <summary>
	/// Emerges at a random angle around the parent's pivot: local y of 4.2 to 4.21, no local
	/// rotation, and a random parent Z rotation. A hole opens with a 7 s delay, parts 0 to 2 show
	/// over 0.5 s and the focus starts at 0.8 s.
	/// </summary>
	public void ActionVenomBreath()
	{
		ActState = EActState.VenomBreath;

		_venomBreathState = EVenomBreathState.ComeOut;

		transform.localPosition = new Vector3(0f, Random.Range(4.2f, 4.21f), 0f);
		transform.localEulerAngles = Vector3.zero;
		// Rotating the parent swings this boss, which sits on the parent's local y axis, to a new
		// angle around the parent.
		transform.parent.eulerAngles = new Vector3(0f, 0f, Random.Range(0f, 359f));

		for (int i = 0; i < SM.BodyParts.Count; i++) {
			SM.BodyParts[i].gameObject.SetActive(false);
		}

		SpawnAGroundHole(transform.position, 7f, 3.5f, 4.8f);
		MoveForward();
		ResumeMove();

		_toShowIdx = 0;
		ShowNextPart();
		Invoke("ShowNextPart", 0.25f);
		Invoke("ShowNextPart", 0.5f);

		Invoke("FocusToVenomBreath", 0.8f);

		// Taken at emergence, so damage during the 0.8 s emerge stage also counts toward the fail
		// threshold.
		_hpOnVenomBreath = _hpCurrent;
	}

	public void FocusToVenomBreath()
	{
		_venomBreathState = EVenomBreathState.Focus;

		PlaySound(VenomBreathFocusSound);

		_venomBreathFocusStartTime = Time.time;
		// The boss stands still for the whole focus. VenomBreathUpdateCheck ends the focus with a
		// release, or VenomBreathOnHitCheck ends it with a fail.
		SetNoMove();

		SAnimator.PlayAnimByName("VenomBreathFocus");
		VenomBreathFocusPE.SetActive(true);
		VenomBreathReleasePE.SetActive(false);
		VenomBreathReleaseBullet.gameObject.SetActive(false);
	}

	public void VenomBreathRelease()
	{
		_venomBreathState = EVenomBreathState.Release;

		PlaySound(VenomBreathReleaseSound);
		SAnimator.PlayAnimByName("VenomBreathRelease");
		VenomBreathFocusPE.SetActive(false);
		VenomBreathReleasePE.SetActive(true);
		VenomBreathReleaseBullet.gameObject.SetActive(true);

		// The bullet object stays active for 1 s before the retreat turns it off.
		Invoke("VenomBreathSuccessBack", 1f);
	}

	public void VenomBreathSuccessBack()
	{
		_venomBreathState = EVenomBreathState.SuccessBack;

		VenomBreathFocusPE.SetActive(false);
		VenomBreathReleasePE.SetActive(false);
		VenomBreathReleaseBullet.gameObject.SetActive(false);

		MoveBack();
		ResumeMove();

		// Reverses the three parts shown on emergence: 2, 1 and 0 hide over 0.75 s, and the next
		// step comes 4 s after the retreat begins.
		_toHideIdx = 2;
		Invoke("HideNextPartReverse", 0.25f);
		Invoke("HideNextPartReverse", 0.5f);
		Invoke("HideNextPartReverse", 0.75f);

		Invoke("DoNextActionAfterVenomBreath", 4f);
	}

	public void VenomBreathFailBack()
	{
		// Leaving the Focus state means VenomBreathUpdateCheck can no longer release this breath.
		_venomBreathState = EVenomBreathState.Fail;

		VenomBreathFocusPE.SetActive(false);
		VenomBreathReleasePE.SetActive(false);
		VenomBreathReleaseBullet.gameObject.SetActive(false);

		PlaySound(HurtSound);

		MoveBack();
		// Retreats at 4× speed, with the hides 0.15 s apart and the next step at 1.2 s instead of
		// 4 s.
		BodyMovement.SetMoveSpeedMulti(4f);

		_toHideIdx = 2;
		Invoke("HideNextPartReverse", 0.15f);
		Invoke("HideNextPartReverse", 0.3f);
		Invoke("HideNextPartReverse", 0.45f);

		Invoke("DoNextActionAfterVenomBreath", 1.2f);
	}

	public enum EVenomBreathState
	{
		ComeOut,
		Focus,
		Release,
		Fail,
		SuccessBack
	}

	protected EVenomBreathState _venomBreathState;

	public void VenomBreathUpdateCheck()
	{
		if (ActState != EActState.VenomBreath) {
			return;
		}

		// Example: focus begins at t = 10 s with a 2 s duration, so the release happens on the
		// first frame where Time.time ≥ 12.
		if (_venomBreathState == EVenomBreathState.Focus && _venomBreathFocusStartTime + VenomBreathFocusDuration <= Time.time) {
			VenomBreathRelease();
		}
	}


	public void VenomBreathOnHitCheck()
	{
		if (ActState != EActState.VenomBreath) {
			return;
		}

		// Example: a snapshot of 50000 and a threshold of 1000 cancel the breath on the first
		// focus-stage hit that leaves HP at or below 49000.
		if (_venomBreathState == EVenomBreathState.Focus && _hpCurrent <= _hpOnVenomBreath - VenomBreathFailHitHp) {
			VenomBreathFailBack();
		}
	}

	/// <summary>
	/// While extra breaths remain, one is spent and another breath starts, sometimes after one or
	/// two one-point drills. Once they run out, the next burst comes from the lost-HP tier.
	/// CanCrazy is checked before CanFast because every crazy-tier boss also passes CanFast.
	/// </summary>
	public void DoNextActionAfterVenomBreath()
	{
		if (_continouseVenomBreathCnt > 0) {
			--_continouseVenomBreathCnt;

			if (CanFast()) {
				// Fast tier: RandomIdx values up to 3 queue two single drills at 0 and 0.5 s and a
				// breath at 1 s, values 4 to 6 queue one drill and a breath at 0.5 s, and higher
				// values go straight to a breath.
				int ranFullIdx = RandomUtil.RandomIdx(10, false);
				if (ranFullIdx <= 3) {
					ActionOnePointsDrilling();

					Invoke("ActionOnePointsDrilling", 0.5f);
					Invoke("ActionVenomBreath", 1f);
				} else if (ranFullIdx > 3 && ranFullIdx <= 6) {
					ActionOnePointsDrilling();

					Invoke("ActionVenomBreath", 0.5f);
				} else {
					ActionVenomBreath ();
				}
			} else {
				if (RandomUtil.RandomIdx(10, false) <= 4) {
					ActionOnePointsDrilling();

					Invoke("ActionVenomBreath", 1f);
				} else {
					ActionVenomBreath ();
				}
			}
		} else if (CanCrazy()) {
			ModeState = EModeState.Crazy;

			// Crazy picks a two-point or one-point burst depending on whether RandomIdx(1, true)
			// returns 0. Both Crazy bursts lead to ActionTired.
			if (RandomUtil.RandomIdx(1, true) == 0) {
				CrazyMultiTwoPointDrilling();
			} else {
				CrazyMultiOnePointDrilling();
			}
		} else if (CanFast()) {
			ModeState = EModeState.Fast;

			// Fast and Normal run the burst type other than the last one recorded. After the
			// entrance it is TwoPointsDrilling, so the first Normal pick here is one-point.
			if (LastDrillingType == EActState.OnePointsDrilling) {
				FastMultiTwoPointDrilling();
			} else {
				FastMultiOnePointDrilling();
			}
		} else {
			ModeState = EModeState.Normal;

			if (LastDrillingType == EActState.OnePointsDrilling) {
				NormalMultiTwoPointDrilling();
			} else {
				NormalMultiOnePointDrilling();
			}
		}
	}

	/// <summary>
	/// 随机地面点攻击过程
	/// </summary>
	public void NormalMultiOnePointDrilling()
	{
		// 8 drills with gaps of 0.6 to 1.2 s and a 3 s end delay. Fast uses 6 drills with 0.4 to
		// 0.8 s gaps, and Crazy uses 10 with 0.15 to 0.4 s gaps.
		MultiOnePointDrilling(8, 0.6f, 1.2f, 3f);

		_nextActionFlagAfterOPD = 1;
	}

	public void FastMultiOnePointDrilling()
	{
		MultiOnePointDrilling(6, 0.4f, 0.8f, 1f);

		_nextActionFlagAfterOPD = 2;
	}

	public void CrazyMultiOnePointDrilling()
	{
		MultiOnePointDrilling(10, 0.15f, 0.4f, 4f);

		_nextActionFlagAfterOPD = 3;
	}

	/// <summary>
	/// Same running-total timing as MultiTwoPointDrilling without a speed. Only this wrapper
	/// records OnePointsDrilling in LastDrillingType.
	/// </summary>
	public void MultiOnePointDrilling(int times, float intervalMin, float intervalMax, float endDelay)
	{
		LastDrillingType = EActState.OnePointsDrilling;

		ActionOnePointsDrilling();

		float delayTotal = 0f;
		for (int i = 1; i < times; i++) {
			float delay = UnityEngine.Random.Range (intervalMin, intervalMax);
			Invoke ("ActionOnePointsDrilling", delayTotal + delay);

			delayTotal += delay;
		}

		Invoke ("DoActionAfterOnePointDrilling", delayTotal + endDelay);
	}

	/// <summary>
	/// The boss body stays hidden; only a ground hole appears. It appears only in the two arcade
	/// difficulties and the two endless boss stages named, and Hard arcade and the second endless
	/// stage have no start delay.
	/// </summary>
	public void ActionOnePointsDrilling()
	{
		ActState = EActState.OnePointsDrilling;

		for (int i = 0; i < SM.BodyParts.Count; i++) {
			SM.BodyParts[i].gameObject.SetActive(false);
		}

		Vector2 spawnPoint = UnityEngine.Random.insideUnitCircle * 3.4f;
		// Pushes the random point 1.6 further out along its own direction, so its distance from
		// the origin falls between 1.6 and 5.0. Example: (1, 0) becomes (2.6, 0).
		spawnPoint = spawnPoint + spawnPoint * (1.6f / spawnPoint.magnitude);
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal) {
			SpawnAGroundHole(spawnPoint, 3f, 2f, 3.5f);
		} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade && MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard) {
			SpawnAGroundHole(spawnPoint, 0f, 2f, 4.2f);
		}

		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv1) {
			SpawnAGroundHole(spawnPoint, 3f, 2f, 3.5f);
		} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2) {
			SpawnAGroundHole(spawnPoint, 0f, 2f, 4.2f);
		}
	}

	public void DoActionAfterOnePointDrilling()
	{
		if (_nextActionFlagAfterOPD == 1) {
			NormalMultiVenomBreath();
		} else if (_nextActionFlagAfterOPD == 2) {
			FastMultiVenomBreath();
		} else if (_nextActionFlagAfterOPD == 3) {
			ActionTired();
		}
	}

	/// <summary>
	/// Like a venom breath but longer: local y of 3.7 to 4.81, a hole with an 8 s delay, four parts
	/// shown over 0.75 s and a stop at 1 s. The retreat begins at 6.5 s, parts 3 to 0 hide by 7.5 s
	/// and the next step starts at 9 s.
	/// </summary>
	public void ActionTired()
	{
		ActState = EActState.Tired;

		transform.localPosition = new Vector3(0f, Random.Range(3.7f, 4.81f), 0f);
		transform.localEulerAngles = Vector3.zero;
		transform.parent.eulerAngles = new Vector3(0f, 0f, Random.Range(0f, 359f));

		for (int i = 0; i < SM.BodyParts.Count; i++) {
			SM.BodyParts[i].gameObject.SetActive(false);
		}

		SpawnAGroundHole(transform.position, 8f, 3.5f, 4.8f);
		MoveForward();
		ResumeMove();

		_toShowIdx = 0;
		ShowNextPart();
		Invoke("ShowNextPart", 0.25f);
		Invoke("ShowNextPart", 0.5f);
		Invoke("ShowNextPart", 0.75f);

		Invoke("PlayTiredEffect", 0.6f);

		Invoke("SetNoMove", 1f);

		Invoke("MoveBack", 6.5f);
		Invoke("ResumeMove", 6.5f);
		// Four parts were shown, so hiding starts at index 3.
		_toHideIdx = 3;
		Invoke("HideNextPartReverse", 6.75f);
		Invoke("HideNextPartReverse", 7f);
		Invoke("HideNextPartReverse", 7.25f);
		Invoke("HideNextPartReverse", 7.5f);

		Invoke("DoNextActionAfterTired", 9f);
	}

	public void PlayTiredEffect()
	{
		PlaySound(TiredSound);
		TiredPE.gameObject.SetActive(true);
	}

	public void DoNextActionAfterTired()
	{
		TiredPE.gameObject.SetActive(false);	

		// After a tired phase the boss always goes to a Crazy burst, and those bursts lead back to
		// ActionTired, so from here the two alternate.
		ModeState = EModeState.Crazy;

		if (RandomUtil.RandomIdx(1, true) == 0) {
			CrazyMultiTwoPointDrilling();
		} else {
			CrazyMultiOnePointDrilling();
		}
	}

	/// <summary>
	/// 	utils
	/// </summary>
	public void DetectAllPoints()
	{
		Transform tpGrp = transform.parent.Find("DrillPoints");

		string str = "{";
		for (int i = 0; i < tpGrp.childCount; i++) {
			Transform tpOne = tpGrp.GetChild (i);
			string tStr = "{";
			for (int j = 0; j < tpOne.childCount; j++) {
				Transform tpCur = tpOne.GetChild (j);
				tStr += "{" + System.Math.Round (tpCur.position.x, 3) + "f," + System.Math.Round (tpCur.position.y, 3) + "f}";
				if (j != tpOne.childCount - 1) {
					tStr += ",";
				}
			}
			tStr += "}";
			if (i != tpGrp.childCount - 1) {
				tStr += ",";
			}
			str += tStr;
		}
		str += "}";

		Debug.Log ("Points!!!!!!");
		Debug.Log (str);
	}

	/// <summary>
	///  logic points
	/// </summary>
	private float[,,] _drillPos = new float[,,] {
		{{0f,1.5f}, {0f,2.1f}, {0f,2.7f}, {0f,3.3f}, {0f,3.9f}, {0f,4.4f}, {0f,5f}},
		{{-0.26f,1.477f}, {-0.365f,2.068f}, {-0.469f,2.659f}, {-0.573f,3.25f}, {-0.677f,3.841f}, {-0.764f,4.333f}, {-0.868f,4.924f}},
		{{-0.513f,1.41f}, {-0.718f,1.973f}, {-0.923f,2.537f}, {-1.129f,3.101f}, {-1.334f,3.665f}, {-1.505f,4.135f}, {-1.71f,4.698f}},
		{{-0.75f,1.299f}, {-1.05f,1.819f}, {-1.35f,2.338f}, {-1.65f,2.858f}, {-1.95f,3.377f}, {-2.2f,3.811f}, {-2.5f,4.33f}},
		{{-0.964f,1.149f}, {-1.35f,1.609f}, {-1.736f,2.068f}, {-2.121f,2.528f}, {-2.507f,2.988f}, {-2.828f,3.371f}, {-3.214f,3.83f}},
		{{-1.149f,0.964f}, {-1.609f,1.35f}, {-2.068f,1.736f}, {-2.528f,2.121f}, {-2.988f,2.507f}, {-3.371f,2.828f}, {-3.83f,3.214f}},
		{{-1.299f,0.75f}, {-1.819f,1.05f}, {-2.338f,1.35f}, {-2.858f,1.65f}, {-3.377f,1.95f}, {-3.811f,2.2f}, {-4.33f,2.5f}},
		{{-1.41f,0.513f}, {-1.973f,0.718f}, {-2.537f,0.923f}, {-3.101f,1.129f}, {-3.665f,1.334f}, {-4.135f,1.505f}, {-4.698f,1.71f}},
		{{-1.477f,0.26f}, {-2.068f,0.365f}, {-2.659f,0.469f}, {-3.25f,0.573f}, {-3.841f,0.677f}, {-4.333f,0.764f}, {-4.924f,0.868f}},
		{{-1.5f,0f}, {-2.1f,0f}, {-2.7f,0f}, {-3.3f,0f}, {-3.9f,0f}, {-4.4f,0f}, {-5f,0f}},
		{{-1.477f,-0.26f}, {-2.068f,-0.365f}, {-2.659f,-0.469f}, {-3.25f,-0.573f}, {-3.841f,-0.677f}, {-4.333f,-0.764f}, {-4.924f,-0.868f}},
		{{-1.41f,-0.513f}, {-1.973f,-0.718f}, {-2.537f,-0.923f}, {-3.101f,-1.129f}, {-3.665f,-1.334f}, {-4.135f,-1.505f}, {-4.698f,-1.71f}},
		{{-1.299f,-0.75f}, {-1.819f,-1.05f}, {-2.338f,-1.35f}, {-2.858f,-1.65f}, {-3.377f,-1.95f}, {-3.811f,-2.2f}, {-4.33f,-2.5f}},
		{{-1.149f,-0.964f}, {-1.609f,-1.35f}, {-2.068f,-1.736f}, {-2.528f,-2.121f}, {-2.988f,-2.507f}, {-3.371f,-2.828f}, {-3.83f,-3.214f}},
		{{-0.964f,-1.149f}, {-1.35f,-1.609f}, {-1.736f,-2.068f}, {-2.121f,-2.528f}, {-2.507f,-2.988f}, {-2.828f,-3.371f}, {-3.214f,-3.83f}},
		{{-0.75f,-1.299f}, {-1.05f,-1.819f}, {-1.35f,-2.338f}, {-1.65f,-2.858f}, {-1.95f,-3.378f}, {-2.2f,-3.811f}, {-2.5f,-4.33f}},
		{{-0.513f,-1.41f}, {-0.718f,-1.973f}, {-0.923f,-2.537f}, {-1.129f,-3.101f}, {-1.334f,-3.665f}, {-1.505f,-4.135f}, {-1.71f,-4.698f}},
		{{-0.26f,-1.477f}, {-0.365f,-2.068f}, {-0.469f,-2.659f}, {-0.573f,-3.25f}, {-0.677f,-3.841f}, {-0.764f,-4.333f}, {-0.868f,-4.924f}},
		{{0f,-1.5f}, {0f,-2.1f}, {0f,-2.7f}, {0f,-3.3f}, {0f,-3.9f}, {0f,-4.4f}, {0f,-5f}},
		{{0.26f,-1.477f}, {0.365f,-2.068f}, {0.469f,-2.659f}, {0.573f,-3.25f}, {0.677f,-3.841f}, {0.764f,-4.333f}, {0.868f,-4.924f}},
		{{0.513f,-1.41f}, {0.718f,-1.973f}, {0.923f,-2.537f}, {1.129f,-3.101f}, {1.334f,-3.665f}, {1.505f,-4.135f}, {1.71f,-4.698f}},
		{{0.75f,-1.299f}, {1.05f,-1.819f}, {1.35f,-2.338f}, {1.65f,-2.858f}, {1.95f,-3.378f}, {2.2f,-3.811f}, {2.5f,-4.33f}},
		{{0.964f,-1.149f}, {1.35f,-1.609f}, {1.736f,-2.068f}, {2.121f,-2.528f}, {2.507f,-2.988f}, {2.828f,-3.371f}, {3.214f,-3.83f}},
		{{1.149f,-0.964f}, {1.609f,-1.35f}, {2.068f,-1.736f}, {2.528f,-2.121f}, {2.988f,-2.507f}, {3.371f,-2.828f}, {3.83f,-3.214f}},
		{{1.299f,-0.75f}, {1.819f,-1.05f}, {2.338f,-1.35f}, {2.858f,-1.65f}, {3.378f,-1.95f}, {3.811f,-2.2f}, {4.33f,-2.5f}},
		{{1.41f,-0.513f}, {1.973f,-0.718f}, {2.537f,-0.923f}, {3.101f,-1.129f}, {3.665f,-1.334f}, {4.135f,-1.505f}, {4.698f,-1.71f}},
		{{1.477f,-0.26f}, {2.068f,-0.365f}, {2.659f,-0.469f}, {3.25f,-0.573f}, {3.841f,-0.677f}, {4.333f,-0.764f}, {4.924f,-0.868f}},
		{{1.5f,0f}, {2.1f,0f}, {2.7f,0f}, {3.3f,0f}, {3.9f,0f}, {4.4f,0f}, {5f,0f}},
		{{1.477f,0.26f}, {2.068f,0.365f}, {2.659f,0.469f}, {3.25f,0.573f}, {3.841f,0.677f}, {4.333f,0.764f}, {4.924f,0.868f}},
		{{1.41f,0.513f}, {1.973f,0.718f}, {2.537f,0.923f}, {3.101f,1.129f}, {3.665f,1.334f}, {4.135f,1.505f}, {4.698f,1.71f}},
		{{1.299f,0.75f}, {1.819f,1.05f}, {2.338f,1.35f}, {2.858f,1.65f}, {3.377f,1.95f}, {3.811f,2.2f}, {4.33f,2.5f}},
		{{1.149f,0.964f}, {1.609f,1.35f}, {2.068f,1.736f}, {2.528f,2.121f}, {2.988f,2.507f}, {3.371f,2.828f}, {3.83f,3.214f}},
		{{0.964f,1.149f}, {1.35f,1.609f}, {1.736f,2.068f}, {2.121f,2.528f}, {2.507f,2.988f}, {2.828f,3.371f}, {3.214f,3.83f}},
		{{0.75f,1.299f}, {1.05f,1.819f}, {1.35f,2.338f}, {1.65f,2.858f}, {1.95f,3.377f}, {2.2f,3.811f}, {2.5f,4.33f}},
		{{0.513f,1.41f}, {0.718f,1.973f}, {0.923f,2.537f}, {1.129f,3.101f}, {1.334f,3.665f}, {1.505f,4.135f}, {1.71f,4.698f}},
		{{0.26f,1.477f}, {0.365f,2.068f}, {0.469f,2.659f}, {0.573f,3.25f}, {0.677f,3.841f}, {0.764f,4.333f}, {0.868f,4.924f}}
	};

	/// <summary>
	/// Wraps group indices once in each direction: −3 gives 33 and 40 gives 4. GetAnotherPoint adds
	/// offsets of at most ±11 to groups 0 to 35, so every index it passes lands from −11 to 46,
	/// which this range covers. pIdx must be 0 to 6.
	/// </summary>
	public Vector2 GetVect2ByCalPosIdx(int calGrpIdx, int pIdx)
	{
		int grpIdx = calGrpIdx;
		if (calGrpIdx < 0) {
			grpIdx = 36 + calGrpIdx;
		} else if (calGrpIdx >= 36) {
			grpIdx = calGrpIdx % 36;
		}

		return new Vector2 (_drillPos [grpIdx, pIdx, 0], _drillPos [grpIdx, pIdx, 1]);
	}

	/// <summary>
	/// Builds the candidate partner points for one table point. Each pIdx case lists its own (group
	/// offset × dir, point) pairs, and dir chooses which way around the groups the offsets run.
	/// Example: group 35, dir 1, pIdx 6 includes group 39, which wraps to 3. A pIdx outside 0 to 6
	/// returns an empty list.
	/// </summary>
	public List<Vector2> GetAnotherPoint(int grpIdx, int pIdx, int dir)
	{
		List<Vector2> anotherList = new List<Vector2> ();
		if (pIdx == 6) {
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 2, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 2, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 0));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 6));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 6));
		} else if (pIdx == 5) {
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 2, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 6));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 6));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 0));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 4));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 0));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 1));
		} else if (pIdx == 4) {
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 1));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 1));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 1));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 0));
		} else if (pIdx == 3) {
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 6));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 5));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 9, 1));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 10, 1));
		} else if (pIdx == 2) {
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 6));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 5));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 2));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 2));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 1));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 0));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 1));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 9, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 9, 1));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 10, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 10, 1));
		} else if (pIdx == 1) {
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx, 6));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir, 6));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 2, 6));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 5));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 4));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 4));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 3));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 2));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 2));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 1));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 10, 3));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 10, 2));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 11, 3));
		} else if (pIdx == 0) {
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx, 5));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir, 5));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 2, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 2, 5));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 3, 4));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 6));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 4, 4));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 5, 4));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 6, 3));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 5));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 7, 3));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 4));
			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 8, 3));

			anotherList.Add (GetVect2ByCalPosIdx (grpIdx + dir * 9, 4));
		}

		return anotherList;
	}

	public Vector2[] GetTwoDrillingPoints()
	{
		Vector2[] pts = new Vector2[2];

		// The chosen group, point and direction select the candidate list that the partner comes
		// from.
		int grpIdx = RandomUtil.RandomIdx (36, false);
		int pIdx = RandomUtil.RandomIdx (7, false);

		int dir = 1;
		if (RandomUtil.RandomIdx (1, true) == 0) {
			dir = -1;
		}

		List<Vector2> anoList = GetAnotherPoint (grpIdx, pIdx, dir);

		// The random choice here decides whether the table point is the start or the end, so a
		// crossing can run either way between the same pair.
		if (RandomUtil.RandomIdx(1, true) == 0) {
			pts [0] = GetVect2ByCalPosIdx (grpIdx, pIdx);
			pts [1] = anoList[RandomUtil.RandomIdx(anoList.Count, false)];
		} else {
			pts [0] = anoList[RandomUtil.RandomIdx(anoList.Count, false)];
			pts [1] = GetVect2ByCalPosIdx (grpIdx, pIdx);
		}

		Debug.Log ("Two point drill:{" + pts [0].x + "," + pts [0].y + "}, {" + pts [1].x + "," + pts [1].y + "}");

		return pts;
	}
}
