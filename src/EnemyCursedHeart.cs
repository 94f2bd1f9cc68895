/*
 * Extends EnemyGoBack with a heart inside a bottle. A heartbeat sound loops from Start until the
 * object is destroyed, and the bottle sprite is kept drawn in front of the body. When the go-back
 * step runs, the bottle breaks with particles and sound, the skin becomes flesh, the bottle
 * collider takes the heart's shape, and an optional alcohol camera effect plays.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyCursedHeart : EnemyGoBack {

	public AudioSource HeartBeatLoop;
	public GameObject BottleGO;
	public PolygonCollider2D BottleCollider;
	public PolygonCollider2D HeartCollider;
	public bool WithAlcoholEff = false;
	protected override void Start () {
		base.Start();
		HeartBeatLoop.Play();
	}

	protected override void OtherInUpdate() {
		var bottleSr = BottleGO.GetComponent<SpriteRenderer>();
		// Runs after the base sorting refresh in Update, so the bottle stays one order in front as
		// the body's order changes.
		bottleSr.sortingOrder = SR.sortingOrder + 1;
	}

	/// <summary>
	/// Only hits taken while moving backward show the curse effect.
	/// </summary>
	protected override void OnHitNotDieDo(Bullet bullet) {
		if (MoveState == EMoveState.BackWard) {
			MonoSingleton<UICanvas>.Instance.PanelGamePlay.OnCurseEffect.DispOnCurse();
		}
	}

	protected override void OnGoBackDo() {
		BottleGO.SetActive(false);
		
		//播放玻璃碎的特效
		var epItem = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleEnemyThingPools.GlassBroken", MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
		if (epItem != null) {
			epItem.transform.position = transform.position;
			epItem.PlayParticle();
		}
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("Enemy033GlassBroken", true);
		SkinType = ESkinType.FleshMeat;
		//collider 把瓶子的改为心脏的collider
		BottleCollider.points = HeartCollider.points;
		MonoSingleton<GamePlayCtrl>.Instance.NeedUpdateLight();

		if (WithAlcoholEff) {
			var ctrl = Camera.main.GetComponent<CameraFilterCtrl>();
			if (ctrl != null) {
				ctrl.AddAlcoholEffect(4f);
			}
		}
	}

	protected void OnDestroy() {
		HeartBeatLoop.Stop();
	}

	/// <summary>
	/// Deaths without a bullet, such as falling too far, do not hit the player; the tip shows once
	/// either way.
	/// </summary>
	public override void OnDead(Bullet bullet) {
		base.OnDead(bullet);
		if (bullet != null) {
			MonoSingleton<GamePlayCtrl>.Instance.Player.OnHit(this, true);
		}
		MonoSingleton<UICanvas>.Instance.CautionsCtrl.CheckAndShowTip("CursedHeart", 0f);
		UICautionsCtrl.SetCautionNeverShow("CursedHeart");
	}
}
