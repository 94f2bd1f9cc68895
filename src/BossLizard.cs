/*
 * Runs the lizard boss as a timed cycle over its child attack behaviours. After a start delay it
 * opens with a bite round. Hits and player touches raise a flag, and Update consumes that flag
 * once per frame: it plays the hurt roar and calls Style2ToNextAction, which retracts the head and
 * schedules either another bite round or a circle run. A circle run lasts a set time, retreats,
 * hides for a random span and then resumes biting. Falling below half HP spawns extra monsters and
 * speeds up both attacks.
 */
using UnityEngine;

using DG.Tweening;

public class BossLizard : EnemyBoss {
	public enum EActState {
		HeadStyle1,
		HeadStyle2,
		CircleRun,
		Hide,
	}
	public EActState ActState = EActState.HeadStyle1;
	public BossLizardHeadStyle1 HeadStyle1;
	public BossLizardHeadStyle2 HeadStyle2;
	public BossLizardCircleRun CircleRun;
	// HalfLifeNewSpawn: 過半，啟動生成新一批small monster
	public GameObject HalfLifeNewSpawn;
	public GameObject HalfLifeNewSpawnHard;
	public string SERoarHurt;

	public float StartActionDelay = 3.0f;
	public float HideDurationMin = 2;
	public float HideDurationMax = 4;
	public int HeadStyle1ChangeDamage = 1000;
	public int HeadStyle2ChangeDamage = 1000;
	public int CircleRunChangeDamge = 1000;
	public float CircleRunActionDuration = 25;

	/// <summary>
	/// HP when the current action began; OnHit subtracts the current HP from it to measure damage
	/// taken in a bite round.
	/// </summary>
	protected int _currActStartHP = -1;
	/// <summary>
	/// Set by hits or touches and cleared in Update, so the phase change runs once per frame
	/// however many events arrive.
	/// </summary>
	protected bool _nextRunStyle2ToNextAction = false; // 配合 OnTouchPlayer
	protected int _continouseStyle2Cnt = 0;

	protected override void Start() {
		base.Start();
		HeadStyle1.gameObject.SetActive(false);
		HeadStyle2.gameObject.SetActive(false);
		CircleRun.gameObject.SetActive(false);
		Invoke("ActionStart", StartActionDelay);
		MonoSingleton<UICanvas>.Instance.CautionsCtrl.CheckAndShowTip("BossLizard", StartActionDelay+0.5f);
		UICautionsCtrl.SetCautionNeverShow("BossLizard");
		// Each difficulty branch also resets _hpCurrent so the boss starts at full raised HP, and
		// it makes a bite round need 30 more damage to end.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade) {
			if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard) {
				HPMax += (int)(0.05f * HPMax);
				_hpCurrent = HPMax;
				HeadStyle2ChangeDamage += 30;
			}
		} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless) {
			if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2) {
				HPMax += (int)(0.08f * HPMax);
				_hpCurrent = HPMax;
				HeadStyle2ChangeDamage += 30;
			}
		}
		// The first-fight cut applies after any difficulty increase: HPMax 10000 on Hard arcade
		// becomes 10500, then 10500 - 1260 = 9240.
		int killCnt = GameStatistic.GetStatNumber(GameStatistic.EItem.BossLizardNormalKillCnt);
		if (killCnt == 0) {
			float percent = 0.12f;
			HPMax -= (int)(percent * HPMax);
			_hpCurrent = HPMax;
			Debug.Log("Boss HP reduced:" + (int)(percent * HPMax));
		}
	}
	public void ActionStart() {
		this.ActHeadStyle2();
	}
	public void ActHeadStyle1() {
		ActState = EActState.HeadStyle1;
		_currActStartHP = _hpCurrent;
		HeadStyle1.gameObject.SetActive(true);
		HeadStyle2.gameObject.SetActive(false);
		CircleRun.gameObject.SetActive(false);
	}
	public void ActHeadStyle2() {
		this._continouseStyle2Cnt++;
		ActState = EActState.HeadStyle2;
		_currActStartHP = _hpCurrent;
		HeadStyle1.gameObject.SetActive(false);
		HeadStyle2.gameObject.SetActive(true);
		CircleRun.gameObject.SetActive(false);
		HeadStyle2.StartAct();
	}
	public void ActCircleRun() {
		this._continouseStyle2Cnt = 0;
		ActState = EActState.CircleRun;
		Debug.Log("ActCircleRun");
		_currActStartHP = _hpCurrent;
		HeadStyle1.gameObject.SetActive(false);
		HeadStyle2.gameObject.SetActive(false);
		CircleRun.gameObject.SetActive(true);
		CircleRun.StartAct();
		// The stop is scheduled with the duration in force now; a later cut to
		// CircleRunActionDuration only affects the next circle run.
		Invoke("StopActCircleRun", CircleRunActionDuration);
	}
	public void StopActCircleRun() {
		this.CircleRun.StopAct();
		Invoke("ActHide", CircleRun.GoNearDuration);
	}
	public void ActHide() {
		ActState = EActState.Hide;
		HeadStyle1.gameObject.SetActive(false);
		HeadStyle2.gameObject.SetActive(false);
		CircleRun.gameObject.SetActive(false);
		// Hides for 2 to 4 seconds by default, then biting resumes; ActCircleRun reset the count,
		// so that round counts as 1.
		Invoke("ResumeFromHide", Random.Range(HideDurationMin, HideDurationMax));
	}
	public void ResumeFromHide() {
		this.ActHeadStyle2();
	}

	// override Enemy
	public override void OnTouchPlayer() {
		// Outside HeadStyle2 the flag is cleared on the next Update with no effect, because
		// Style2ToNextAction checks the state.
		this._nextRunStyle2ToNextAction = true;
	}
	protected override void OnHit(Bullet bullet, Collider2D collision, bool DoOnHitPESE = true, bool useHitPercent = false, float hitPercent=1, bool cancelRecordBullet = false) {
		base.OnHit(bullet, collision, DoOnHitPESE, false, 1, false);
		if (this.HasDead() == false) {
			if (ActState == EActState.HeadStyle2) {
				// Example: dropping from 5000 to 4000 HP during one round meets the default
				// threshold of 1000 and ends the round.
				if (_currActStartHP - _hpCurrent >= HeadStyle2ChangeDamage) {
					_nextRunStyle2ToNextAction = true;
				}
			}
			// 過半，啟動生成新一批small monster
			if (_hpCurrent < HPMax / 2) {
				if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade) {
					if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal) {
						if (HalfLifeNewSpawn.activeSelf == false) {
							HalfLifeNewSpawn.SetActive(true);
							// In Normal arcade, bite intervals shrink to 80% and circle speed rises
							// 20%, so a 2s bite interval becomes 1.6s.
							this.HeadStyle2.BiteInterval *= 0.80f;
							this.HeadStyle2.DoubleBiteInterval *= 0.80f;
							// CircleRun.StartAct keeps only the magnitude of Rt.Speed, so the
							// boost holds in either spin direction.
							this.CircleRun.Rt.Speed *= 1.2f;
						}
					} else if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard) {
						if (HalfLifeNewSpawnHard.activeSelf == false) {
							HalfLifeNewSpawnHard.SetActive(true);
							this.HeadStyle2.BiteInterval *= 0.72f;
							this.HeadStyle2.DoubleBiteInterval *= 0.72f;
							this.CircleRun.Rt.Speed *= 1.4f;
							this.CircleRunActionDuration *= 0.8f;
						}
					}
				} else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless) {
					if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv1) {
						if (HalfLifeNewSpawn.activeSelf == false) {
							HalfLifeNewSpawn.SetActive(true);
							this.HeadStyle2.BiteInterval *= 0.77f;
							this.HeadStyle2.DoubleBiteInterval *= 0.77f;
							this.CircleRun.Rt.Speed *= 1.3f;
						}
					} else if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2) {
						if (HalfLifeNewSpawnHard.activeSelf == false) {
							HalfLifeNewSpawnHard.SetActive(true);
							this.HeadStyle2.BiteInterval *= 0.72f;
							this.HeadStyle2.DoubleBiteInterval *= 0.72f;
							this.CircleRun.Rt.Speed *= 1.4f;
							this.CircleRunActionDuration *= 0.8f;
						}
					}
				}
			}
		}
	}
	public void Style2ToNextAction() {
		if (this.HasDead() == false && ActState == EActState.HeadStyle2) {
			HeadStyle2.StopAct();
			// Hidden while the head retracts, so a hit or touch in the delay schedules nothing more.
			ActState = EActState.Hide;
			// The count is 1 after the opening round, so a second round always follows. After
			// rounds 2 and 3, a circle run comes only when RandomIdx(4) returns 0. From round 4 it
			// is certain.
			if (this._continouseStyle2Cnt < 2) {
				// The wait of GoBackDuration + 1 (2.2s by default) lets the head finish retracting
				// before the next action starts.
				Invoke("ActHeadStyle2", HeadStyle2.GoBackDuration + 1);
			} else {
				// 1/4 的機率切換 circle run
				if (RandomUtil.RandomIdx(4) == 0 || this._continouseStyle2Cnt >= 4) {
					Invoke("ActCircleRun", HeadStyle2.GoBackDuration + 1);
				} else {
					Invoke("ActHeadStyle2", HeadStyle2.GoBackDuration + 1);
				}
			}
		}
	}
	protected override void Update() {
		base.Update();
		if (_nextRunStyle2ToNextAction == true) {
			if (!string.IsNullOrEmpty(SERoarHurt)) {
				MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(SERoarHurt);
			}
			_nextRunStyle2ToNextAction = false;
			Style2ToNextAction();
		}
	}
}
