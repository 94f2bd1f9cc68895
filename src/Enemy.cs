/*
 * Runs one enemy's life cycle. Awake caches the collider, rigidbody, sprite renderer, animator and
 * movement component and fills HP. Start begins movement and finds the wrapping EnemyWrapBase.
 * Bullet triggers feed OnHit, which subtracts damage and calls OnDead once HP reaches zero; both
 * trigger handlers skip bullets whose Idx is already recorded. OnDead greys and disables the body,
 * pays money, may fire a soul explosion, raises OnDeadEvent and records stats, and Update then
 * destroys the enemy, or its wrapper, once it stops moving or three seconds pass. Subclasses hook
 * in through virtual methods such as OnHitNotDieDo, OtherInUpdate and the DoOther trigger methods.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Enemy : MonoBehaviour, IPoolItem, IDifferentiation {
	
	public enum EState {
		Moving,
		Dead,
	}

	public enum ECategory {
		None,
		Bone, //骨架
	}
	public ECategory Category = ECategory.None;
	public enum EMoveLayer {
		Ground, //地上
		Sky, //天空
	}
	public EMoveLayer MoveLayer = EMoveLayer.Ground;
	[Header("血量")]
	public int Money = 1;
	public int HPMax = 100;
	public bool FixXToZero;
	public SpriteRenderer SR;
	public Simple2DAnimator SAnimator;
	public enum ESkinType {
		FleshMeat, //肉体
		Bone, //骨头
		Stone, //石头
		Glass, //玻璃
		Metal, //金属
		Shell, //贝壳
	}
	public ESkinType SkinType = ESkinType.FleshMeat;
	/// <summary>
	/// Set in Start from the nearest EnemyWrapBase among the parents; it stays null before Start or
	/// when the enemy is not wrapped, so GetWrap returns null and GetWrapName returns an empty
	/// string then.
	/// </summary>
	protected EnemyWrapBase _wrap;
	public EnemyWrapBase GetWrap() {
		return _wrap;
	}
	public EState State;
	/// <summary>
	/// Set to HPMax in Awake. HasDead is true whenever this is zero or below, whatever State holds.
	/// </summary>
	protected int _hpCurrent;
	/// <summary>
	/// 纪录被哪些子弹射到过
	/// </summary>
	protected List<int> _beHitBulletIdxes = new List<int>();
	public int Idx;

	protected Collider2D _collider;
	protected Rigidbody2D _rgdBody;

	/// <summary>
	/// body(获取移动方法的脚本组件)
	/// </summary>
	public IBodyMovement BodyMovement;



	protected JumpMovement _jumpMovement;
	public JumpMovement GetJumpMovement() {
		return _jumpMovement;
	}
	/// <summary>
	/// 死后需要播放死亡动画的
	/// </summary>
	public bool NeedPlayDeadAnim;

	protected float _awakeTime;
	public float GetAwakeTime() {
		return _awakeTime;
	}

	protected virtual void Awake() {
		_hpCurrent = HPMax;
		_collider = GetComponent<Collider2D>();
		_rgdBody = GetComponent<Rigidbody2D>();
		if (SR == null) {
			SR = GetComponent<SpriteRenderer>();
		}
		if (BodyMovement == null) {
			BodyMovement = GetComponent<IBodyMovement>();
		}
		// Only a JumpMovement gets its state-change callback pointed at OnJumpStateChangeDo; the
		// assignment replaces any callback already set.
		if (BodyMovement != null && typeof(JumpMovement).IsInstanceOfType(BodyMovement)) {
			_jumpMovement = (JumpMovement)BodyMovement;
			_jumpMovement.OnStateChange = new UnityEngine.Events.UnityAction(OnJumpStateChangeDo);
		}
		if (SAnimator == null) {
			SAnimator = GetComponent<Simple2DAnimator>();
		}
		_awakeTime = Time.time;
		// The caution is shown after CautionToShowDelay and then marked never-show, so later
		// enemies with the same key do not repeat it.
		if (!string.IsNullOrEmpty(CautionToShowAtAwake)) {
			MonoSingleton<UICanvas>.Instance.CautionsCtrl.CheckAndShowTip(CautionToShowAtAwake, CautionToShowDelay);
			UICautionsCtrl.SetCautionNeverShow(CautionToShowAtAwake);
		}
	}

	public delegate void OnDeadRun(Enemy enemy);
	public event OnDeadRun OnDeadEvent;
	
	protected virtual void Start () {
		BodyMovement.StartMove();
		if (!string.IsNullOrEmpty(SoundOnStart)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(SoundOnStart, true);
		}
		if (!string.IsNullOrEmpty(FXNameOnStart)) {
		}
		if (!string.IsNullOrEmpty(ParticleNameOnStart)) {
			MonoSingleton<GamePlayCtrl>.Instance.FXCtrlObj.PlayParticleByFullName(ParticleNameOnStart, transform.position);
		}
		// Looked up here rather than in Awake; OnDead's arcade statistic and GetWrapName depend on
		// it.
		_wrap = GetComponentInParent<EnemyWrapBase>();
	}

	/// <summary>
	/// 死亡后销毁的计时
	/// </summary>
	protected float _deadDestroyCountDown = -1f;
	/// <summary>
	/// 是否自动刷新层级
	/// </summary>
	public bool NeedAutoSRLayer = true;
	protected float _nextSRLayerOrderRefreshTime;
	/// <summary>
	/// Damage summed from hits since the last Update; OnDead turns it into knockback force.
	/// </summary>
	protected int _addUpDamage;

	protected virtual void Update () {
		// Enemies that play a dead animation skip this cleanup. OnDead sets a small upward
		// velocity so the zero-velocity check does not fire before the body has moved; the
		// three-second countdown is the fallback.
		if (State == EState.Dead && !NeedPlayDeadAnim) {
			if (BodyMovement != null) {
				BodyMovement.StopMove();
			}
			if (_rgdBody.velocity.x == 0) {
				if (_rgdBody.velocity.y == 0) {
					DestroyMe();
				}
			}
			if (_deadDestroyCountDown <= Time.time) {
				DestroyMe();
			}
		}
		// Cleared every frame, so the knockback in OnDead reflects only damage dealt in the
		// current frame.
		if (_addUpDamage != 0) {
			_addUpDamage = 0;
		}
		if (FixXToZero) {
			transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		}
		// Every 0.15 seconds the sorting order is recomputed from the sprite's bottom edge, so
		// lower enemies draw in front.
		if (!HasDead() && NeedAutoSRLayer && Time.time >= _nextSRLayerOrderRefreshTime) {
			_nextSRLayerOrderRefreshTime = Time.time + 0.15f;
			// The bottom edge is localPosition.y minus half of SR.size.y times localScale.x.
			// Example: bottom 7 gives 4285 * (7 - 1) = 25710, bottom 0 gives 29995, and bottom -1
			// gives about 30607, which is clamped to 30000. Bottoms above 49 go negative and clamp
			// to 0.
			float nextOrder = (4285 * (7 - (transform.localPosition.y - SR.size.y / 2 * transform.localScale.x) / 7));
			if (nextOrder < 0) {
				nextOrder = 0;
			}
			if (nextOrder > 30000) {
				nextOrder = 30000;
			}
			if (SR.sortingOrder != (int)(nextOrder)) {
				SR.sortingOrder = (int)(nextOrder);
			}
		}
		CheckGetTooFar();
		OtherInUpdate();
	}

	protected virtual void CheckGetTooFar() {
		// A living enemy at local y of -3 or lower is killed with a null bullet, so no knockback
		// force and no soul explosion apply.
		if (!HasDead() && transform.localPosition.y <= -3) {
			Debug.LogWarning("Get too far!!!");
			OnDead(null);
		}
	}
	
	protected virtual void OtherInUpdate() {
	}

	public string CautionToShowAtAwake;
	public float CautionToShowDelay = 3f;
	public string SoundOnStart;
	public string SoundOnHit;
	public string SoundOnDead;
	public string FXNameOnStart;
	public string FXNameOnDead;
	public string ParticleNameOnStart;
	public string ParticleNameOnDead;

	public virtual void OnJumpStateChangeDo() {
		if (_jumpMovement.State == JumpMovement.EState.Jump) {
			if (!HasDead()) {
				SAnimator.PlayAnimByName("Jump");
			}
		}
		else if (_jumpMovement.State == JumpMovement.EState.Stand) {
			if (!HasDead()) {
				SAnimator.PlayAnimByName("Stand");
			}
		}
	}
	
	/// <summary>
	/// Destroys the wrapper when there is one so the whole wrapped hierarchy goes; otherwise
	/// destroys only this object.
	/// </summary>
	public void DestroyMe() {
		//保险起见
		var wrap = GetComponentInParent<EnemyWrapBase>();
		if (wrap != null) {
			Destroy(wrap.gameObject);
		}
		else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Sets HP to zero so HasDead becomes true. It then disables collisions on the body and on the
	/// ShellBody and EnemyBodyPart children, greys every other child sprite, and runs rewards and
	/// events. bullet may be null, as when CheckGetTooFar calls it.
	/// </summary>
	public virtual void OnDead(Bullet bullet) {
		_hpCurrent = 0;
		State = EState.Dead;
		//最迟3秒后销毁掉
		_deadDestroyCountDown = Time.time + 3f;
		if (_collider != null) {
			_collider.enabled = false;
		}
		// Keeps physics running so the knockback force and the velocity check in Update take
		// effect.
		_rgdBody.simulated = true;
		if (SAnimator != null) {
			SAnimator.StopAnim();
		}
		if (BodyMovement != null) {
			BodyMovement.StopMove();
		}
		// With a dead animation, the main sprite keeps its sorting layer and colour, gets no
		// knockback, and Update does not destroy it.
		if (NeedPlayDeadAnim) {
			if (SAnimator != null) {
				SAnimator.PlayAnimByName("Dead");
			}
		}
		else {
			if (SR != null) {
				SR.gameObject.layer = (int)GameDef.EGameLayer.BattleDeadThings;
				SR.material.color = new Color(0.25f, 0.25f, 0.25f);
				SR.sortingLayerName = "BattleDeadGround";
			}
			_rgdBody.velocity = new Vector2(0, 0.01f);
			
			// Example: 30 damage summed this frame gives a force of 60, pushing away from the
			// bullet's position.
			var addUpF = _addUpDamage * 2f;
			if (bullet != null) {
				var dir = (transform.position - bullet.transform.position).normalized;
				_rgdBody.AddForce(new Vector2(dir.x * addUpF, dir.y * addUpF));
			}
			MonoSingleton<GamePlayCtrl>.Instance.NeedUpdateLight();
		}

		//壳子需要隐藏掉
		var shellBodyArr = GetComponentsInChildren<ShellBody>();
		if (shellBodyArr != null) {
			for (var i = 0; i < shellBodyArr.Length; i++) {
				var arr = shellBodyArr[i].GetComponents<Collider2D>();
				if (arr != null) {
					for (var j = 0; j < arr.Length; j++) {
						arr[j].enabled = false;
					}
				}
			}
		}

		//所有图颜色都灰掉
		var srArr = GetComponentsInChildren<SpriteRenderer>();
		if (srArr != null) {
			for (var i = 0; i < srArr.Length; i++) {
				// The main SR was already greyed in the branch above, or keeps its look while the
				// dead animation plays.
				if (srArr[i] == SR) {
					continue;
				}
				srArr[i].gameObject.layer = (int)GameDef.EGameLayer.BattleDeadThings;
				srArr[i].material.color = new Color(0.25f, 0.25f, 0.25f);
				srArr[i].sortingLayerName = "BattleDeadGround";
			}
		}
		//子部件碰撞消除
		var ebpArr = GetComponentsInChildren<EnemyBodyPart>();
		if (ebpArr != null) {
			for (var i = 0; i < ebpArr.Length; i++) {
				var arr = ebpArr[i].GetComponents<Collider2D>();
				if (arr != null) {
					for (var j = 0; j < arr.Length; j++) {
						arr[j].enabled = false;
					}
				}
			}
		}

		if (!string.IsNullOrEmpty(SoundOnDead)) {
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(SoundOnDead, true);
		}
		if (!string.IsNullOrEmpty(ParticleNameOnDead)) {
			var par = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(ParticleNameOnDead, MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
			if (par != null) {
				par.transform.position = transform.position;
				par.PlayParticle();
			}
		}

		// Example: Money 10 with a 25% addition gives 10 + (int)2.5 = 12. Nothing is added when
		// the total is zero or less.
		var newMoney = Money;
		//如果有金钱获得增益能力
		var ability = MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.GetUsingMoney();
		AbilityMoneyLv1 cfg = null;
		if (ability != null) {
			cfg = (AbilityMoneyLv1)ability;
			newMoney = Money + (int)(Money * cfg.GetAdditionPercent());
		}
		if (newMoney > 0) {
			MonoSingleton<GamePlayCtrl>.Instance.AddMoneyStar(newMoney, false);
		}
		//获得灵魂球
		if (CanSoulExlosion) {
			CheckAndRunSoulExplosion(bullet);
		}
		if (OnDeadEvent != null) {
			OnDeadEvent(this);
		}
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.KillNum);
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade) {
			//为了记录死掉的怪物类型，这里必须如此
			if (_wrap != null) {
				MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCacheAsArcardeEnemyDead(_wrap.gameObject.name);
			}
		}
	}

	public bool CanSoulExlosion = true;
	/// <summary>
	/// 碰到子弹时执行
	/// </summary>
	protected virtual void OnHit(Bullet bullet, Collider2D collision, bool DoOnHitPESE = true, bool useHitPercent = false, float hitPercent = 1, bool cancelRecordBullet = false) {
		// Already-dead enemies ignore further hits.
		if (HasDead()) {
			return;
		}
		if (!cancelRecordBullet) {
			_beHitBulletIdxes.Add(bullet.Idx);
		}
		
		// Example: attack 15 with hitPercent 0.5 deals (int)7.5 = 7. DoOnHitPESE false suppresses
		// the hit effects, the red flash and the hit sound.
		if (useHitPercent) {
			_hpCurrent -= (int)(bullet.GetAtt() * hitPercent);
			_addUpDamage += (int)(bullet.GetAtt() * hitPercent);
		}
		else {
			_hpCurrent -= bullet.GetAtt();
			_addUpDamage += bullet.GetAtt();
		}
		
		if (DoOnHitPESE && !typeof(SilentBullet).IsInstanceOfType(bullet)) {
			MonoSingleton<GamePlayCtrl>.Instance.FXCtrlObj.PlayEnemyOnHitFx(this, bullet, collision);
			EnemySoundEffectCtrl.PlayOnHitSound(this, bullet);
		}
		// HP is clamped to zero so callers computing old minus new HP get only the HP actually
		// lost.
		if (_hpCurrent <= 0) {
			_hpCurrent = 0;
			OnDead(bullet);
		}
		else {
			if (DoOnHitPESE) {
				// Flashes red for 0.1 seconds and then resets to white, unless the sprite is
				// almost fully transparent.
				if (SR.color.a > 0.01f) {
					SR.DOColor(Color.red, 0.1f).OnComplete(
						delegate {
							SR.color = Color.white;
						}
					);
				}
			}
			if (bullet.BForce != null) {
				OnBulletForceHitDo(bullet);
			}
			if (!string.IsNullOrEmpty(SoundOnHit) && DoOnHitPESE) {
				MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(SoundOnHit);
			}
			OnHitNotDieDo(bullet);
		}
	}

	/// <summary>
	/// Stops movement, schedules ResumeMovement after ResumeSec, and pushes the enemy away from the
	/// world origin with BForce.Force, wherever the bullet came from.
	/// </summary>
	protected virtual void OnBulletForceHitDo(Bullet bullet) {
		if (BodyMovement != null) {
			BodyMovement.StopMove();
			Invoke("ResumeMovement", bullet.BForce.ResumeSec);
		}
		//进行大幅度的击退
		var addUpF = bullet.BForce.Force;
		var dir = (transform.position - Vector3.zero).normalized;
		_rgdBody.AddForce(new Vector2(dir.x * addUpF, dir.y * addUpF));
	}

	protected virtual void OnHitNotDieDo(Bullet bullet) {
	}

	/// <summary>
	/// Calls OnHit directly, so it skips the bullet Idx check done in the trigger handlers.
	/// </summary>
	public void PublicOnHit(Bullet bullet, Collider2D collision, bool DoOnHitPESE = true, bool useHitPercent = false, float nextHitPercent = 1, bool cancelRecordBullet = false) {
		OnHit(bullet, collision, DoOnHitPESE, useHitPercent, nextHitPercent, cancelRecordBullet);
	}

	public virtual void OnTouchPlayer() {
	}

	/// <summary>
	/// Invoked after a force hit; an enemy that died in the meantime stays stopped.
	/// </summary>
	public virtual void ResumeMovement() {
		if (BodyMovement != null && !HasDead()) {
			BodyMovement.StartMove();
		}
	}

	public bool HasDead() {
		return (_hpCurrent <= 0);
	}

	/// <summary>
	/// A recorded bullet Idx returns early, so each bullet damages once here. Any collider that is
	/// not a live, damaging bullet goes to OnTriggerEnter2DDoOther instead.
	/// </summary>
	protected virtual void OnTriggerEnter2D(Collider2D collision) {
		//基于以下目的来的判断：在爆炸期间，建立的敌人可能碰到上次的爆炸子弹（因为EnemyRandomView每帧生成敌人）
		var bullet = collision.GetComponent<Bullet>();
		if (bullet != null && !HasDead() && !bullet.HasDead() && bullet.CanDamage) {
			if (_beHitBulletIdxes.Count > 0) {
				for (var i = 0; i < _beHitBulletIdxes.Count; i++) {
					if (bullet.Idx == _beHitBulletIdxes[i]) {
						return;
					}
				}
			}
			//记录上一步的生命值，计算差值
			int oldHP = _hpCurrent;
			OnHit(bullet, collision);
			// The bullet is told how much HP was actually removed: with 30 HP left and a 50-attack
			// bullet, this is 30, not 50.
			bullet.OnBeHit(gameObject, 1, oldHP - _hpCurrent);
		}
		else {
			OnTriggerEnter2DDoOther(collision);
		}
	}

	/// <summary>
	/// Reuses the trigger path, including the Idx check, for hits with no physical contact; a
	/// bullet without a Collider2D does nothing.
	/// </summary>
	public void OnBulletHitIndirectly(Bullet bullet) {
		var collision = bullet.GetComponent<Collider2D>();
		if (collision != null) {
			OnTriggerEnter2D(collision);
		}
	}

	protected virtual void OnTriggerStay2D(Collider2D collision) {
		var bullet = collision.GetComponent<Bullet>();
		// Stay only considers bullets with NeedRefreshIdx set, and still skips any Idx already
		// recorded.
		if (bullet != null && bullet.NeedRefreshIdx && !HasDead() && !bullet.HasDead() && bullet.CanDamage) {
			if (_beHitBulletIdxes.Count > 0) {
				for (var i = 0; i < _beHitBulletIdxes.Count; i++) {
					if (bullet.Idx == _beHitBulletIdxes[i]) {
						return;
					}
				}
			}
			//记录上一步的生命值，计算差值
			int oldHP = _hpCurrent;
			OnHit(bullet, collision);
			bullet.OnBeHit(gameObject, 1, oldHP - _hpCurrent);
		}
		else {
			OnTriggerStay2DDoOther(collision);
		}
	}

	protected virtual void OnTriggerEnter2DDoOther(Collider2D collision) {
	}
	protected virtual void OnTriggerStay2DDoOther(Collider2D collision) {
	}
	
	protected void OnCollisionEnter2D(Collision2D collision) {
		var gp = collision.transform.GetComponent<GuardPlayer>();
		if (gp != null) {
		}
	}
	
	/// <summary>
	/// 当前失去生命值占总值的比例 0-1
	/// </summary>
	/// <returns></returns>
	public float GetLoseHPPercent() {
		// Example: HPMax 100 with 25 HP left returns 0.75.
		var lostHP = HPMax - _hpCurrent;
		return (float)lostHP / HPMax;
	}
	
	public void ReuseReset() {
	}
	
	/// <summary>
	/// Returns -1 when no bullet Idx has been recorded.
	/// </summary>
	public int GetLatestBulletIdx() {
		if (_beHitBulletIdxes != null && _beHitBulletIdxes.Count > 0) {
			return _beHitBulletIdxes[_beHitBulletIdxes.Count - 1];
		}
		return -1;
	}
	/// <summary>
	/// Once an Idx is recorded, both trigger handlers skip bullets carrying it.
	/// </summary>
	public void AddBulletIdx(int idx) {
		_beHitBulletIdxes.Add(idx);
	}

	/// <summary>
	/// Fires only when the player's soul explosion is ready or the killing bullet is named
	/// SoulExplosionBullet. The skill is consumed only in the ready case, so kills by that bullet
	/// fire again without using it up.
	/// </summary>
	public void CheckAndRunSoulExplosion(Bullet bullet) {
		if (bullet == null) {
			return;
		}
		bool isSoulExplosionLaunch = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SoulExplosion.GetIsExplosionReady();
		bool isBulletMatch = false;
		if (bullet.name == "SoulExplosionBullet") {
			isBulletMatch = true;
		}
		if (!isSoulExplosionLaunch && !isBulletMatch) {
			return;
		}
		// The pooled gun is placed on the enemy with zero launch speed and aimed at this
		// transform, so it fires where the enemy died.
		var gun = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetGunByFullName("DynamicGunPools.SoulExplosionTriggerGun", MonoSingleton<GamePlayCtrl>.Instance.BulletRuntimeParent);
		gun.transform.position = transform.position;
		gun.Att = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SoulExplosion.GetAtt();
		gun.LaunchSpeed = 0;
		gun.BulletLauchStartPoint = transform.position;
		gun.ShootTarget = transform;
		gun.Fire();
		if (isSoulExplosionLaunch) {
			MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.SoulExplosion.OnSkillEffectFinish();
		}
		Debug.Log("soul explosion fired");
	}

	public string GetWrapName() {
		if (_wrap != null) {
			return _wrap.gameObject.name;
		}
		return string.Empty;
	}
	
	public void SetDiffParam(float param) {
	}

	/// <summary>
	/// Always returns 1, and SetDiffParam ignores its argument.
	/// </summary>
	public float GetDiffParam() {
		return 1;
	}

	/// <summary>
	/// Forwards to BodyMovement only when it also implements IDifferentiation.
	/// </summary>
	public void MakeDifference() {
		if (BodyMovement != null && typeof(IDifferentiation).IsAssignableFrom(BodyMovement.GetType())) {
			var differentiation = (IDifferentiation)BodyMovement;
			differentiation.MakeDifference();
		}
	}

	public int GetHpCurrent() {
		return _hpCurrent;
	}
}
