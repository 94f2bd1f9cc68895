/*
 * Extends Enemy for bosses. Start plays the boss music, either at once or after BGMPlayDelay, and
 * notes the unscaled start time. A death from a bullet adds endless-mode score, can kill all
 * enemies, logs the fight duration and starts a slow-motion white-flash effect. OtherInUpdate ends
 * that effect after DeadShowTime by restoring the time scale, the camera filter and normal music,
 * then destroys the boss.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyBoss : Enemy {
	public string BossBGMName = "BattleBossNormal";
	public float BGMPlayDelay;
	public bool IsBGMLoop = true;
	protected override void Start () {
		base.Start();
		if (BGMPlayDelay > 0) {
			Invoke("PlayBossBGM", BGMPlayDelay);
		}
		else {
			PlayBossBGM();
		}
		_bossStartTime = Time.unscaledTime;
	}
	public void PlayBossBGM() {
		MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName(BossBGMName, IsBGMLoop);
	}
	protected float _bossStartTime;
	public bool NeedAllEnemyDie;
	public float DeadShowTime = 0.6f;
	protected float _bossDeadEffectEndAt;
	/// <summary>
	/// A null bullet returns at once, so a boss dies only through a bullet; CheckGetTooFar is also
	/// disabled below. In endless mode the bonus is 100, or 160 when the next stage type is
	/// BossP1Lv2 or BossP2Lv2.
	/// </summary>
	public override void OnDead(Bullet bullet) {
		if (bullet == null) {
			return;
		}
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless) {
			//增加boss死亡的奖励
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.BonusScoreThisLevel += 100;
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.ScoreGotInRuntime += 100;
			if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP1Lv2
				|| MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.BossP2Lv2) {
				MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.BonusScoreThisLevel += 60;
				MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.ScoreGotInRuntime += 60;
			}
		}
		base.OnDead(bullet);
		if (NeedAllEnemyDie) {
			MonoSingleton<GamePlayCtrl>.Instance.LetAllEnemyDie();
		}
		// Unscaled time, so time-scale changes do not distort the measured duration.
		Debug.Log("【BOSS】fight duration:" + (Time.unscaledTime - _bossStartTime) + "s");
		BossDeadEffect();
	}

	protected override void CheckGetTooFar() {
	}

	public void BossDeadEffect() {
		Time.timeScale = 0.2f;
		// Time.time advances at the slowed rate, so a DeadShowTime of 0.6 lasts about 3 real
		// seconds at scale 0.2.
		_bossDeadEffectEndAt = Time.time + DeadShowTime;
		
		CameraFilterPack_Drawing_Manga_FlashWhite FilterMonoItem = Camera.main.gameObject.GetComponent<CameraFilterPack_Drawing_Manga_FlashWhite>();
		FilterMonoItem.enabled = true;
	}

	protected override void OtherInUpdate() {
		if (HasDead() && Time.time >= _bossDeadEffectEndAt) {
			BossDeadEffectEnd();
		}
	}
	/// <summary>
	/// Restores the time scale, the filter and the music if the boss is destroyed while time is
	/// still slowed.
	/// </summary>
	public virtual void OnDestroy() {
		if (Time.timeScale < 1) {
			BossDeadEffectEnd();
		}
	}
	public virtual void BossDeadEffectEnd() {
		Debug.Log("BossDeadEffectEnd");
		Time.timeScale = 1;
		
		CameraFilterPack_Drawing_Manga_FlashWhite FilterMonoItem = Camera.main.gameObject.GetComponent<CameraFilterPack_Drawing_Manga_FlashWhite>();
		FilterMonoItem.enabled = false;
		
		MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BattleNormal", true);
		DestroyMe();
	}
}
