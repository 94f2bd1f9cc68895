/*
 * Armour shell on an enemy. A bullet is recorded by index and hits it once. A penetrating bullet
 * passes its damage to the owner; any other is stopped with a grey flash, sound and effect. Either
 * way the bullet is then killed.
 */
using UnityEngine;

using System.Collections.Generic;

using DG.Tweening;

public class ShellBody : MonoBehaviour {
	public Enemy OwnerEnemy;
	public SpriteRenderer SR;

	protected List<int> _beHitBulletIdxes = new List<int>();

	protected void Awake() {
	}

	public void CleanHitBulletIdxList() {
		_beHitBulletIdxes.Clear();
	}

	protected void OnHit(Bullet bullet) {
		// The index is recorded before the hit is handled, so later triggers from the same bullet
		// are ignored until CleanHitBulletIdxList.
		_beHitBulletIdxes.Add(bullet.Idx);
		if (bullet.CanPenetrateArmor == true) {
			// bullet 穿透掉，直接到 Enemy 上傷害 * n 折
			if (this.SR != null) {
				// The flash tweens to the colour over 0.1s, then snaps back to white.
				this.SR.DOColor(Color.red, 0.1f).OnComplete(()=>{
					SR.color = Color.white;
				});
			}
			OwnerEnemy.OnBulletHitIndirectly(bullet);
		} else {
			// 產生 Effect
			if (this.SR != null) {
				this.SR.DOColor(Color.gray, 0.1f).OnComplete(()=>{
					SR.color = Color.white;
				});
			}
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnBodyShell", true);
			MonoSingleton<GamePlayCtrl>.Instance.FXCtrlObj.PlayEnemyShellOnHitFx(this, bullet);
		}
	}

	protected void OnTriggerEnter2D(Collider2D collision) {
		Bullet bullet = collision.GetComponent<Bullet>();
		if (bullet != null) {
			// Bullets named ShellBullet pass through with no effect.
			if (bullet.name == "ShellBullet") {
				return;
			}
			if (bullet.HasDead() == false && bullet.CanDamage == true) {
				// 當自己是 gun right + shell bullet 時，有可能由gun right取得shell，再到這裡傷害到shell body，導致 bad logic，這邊先檢察是否此 idx 已被記錄
				if (_beHitBulletIdxes.Count > 0) {
					for (int i=0; i<_beHitBulletIdxes.Count; ++i) {
						if (bullet.Idx == _beHitBulletIdxes[i]) {
							return;
						}
					}
				}
				OnHit(bullet);
				// 將自己置為死亡，以確保其不會再 hit 到其他 collider
				bullet.OnBeHit(this.gameObject, 1, 99999);
			}
		}
	}
}
