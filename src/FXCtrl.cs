using System;
using UnityEngine;

/// <summary>
/// Spawns pooled hit effects and particles under FXPlayParent, choosing them by enemy skin, bullet
/// category and critical flag.
/// </summary>
public class FXCtrl : MonoBehaviour {
	public Transform FXPlayParent;

	public FXCtrl() {
	}

	/// <summary>
	/// The returned effect is not positioned, so it plays wherever the pool places it under
	/// FXPlayParent.
	/// </summary>
	public void PlayFXByFullName(string name) {
		SimpleAnimFX fX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetFXByFullName(name, this.FXPlayParent);
	}

	public void PlayParticleByFullName(string fullName, Vector3 position) {
		SimpleParticleItem particleByFullName = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(fullName, this.FXPlayParent);
		if (particleByFullName != null) {
			particleByFullName.transform.position = position;
			particleByFullName.PlayParticle();
		}
	}

	/// <summary>
	/// Effects sit at a point pulled 80% of the way from the enemy toward the bullet, clamped to
	/// half the sprite height so they stay on the body.
	/// </summary>
	public void PlayEnemyOnHitFx(Enemy enemy, Bullet bullet, Collider2D collision) {
		Vector3 localPosition = bullet.transform.position - enemy.transform.position;
		localPosition = new Vector3(localPosition.x * 0.8f, localPosition.y * 0.8f, 0f);
		// Example: sprite height 2 gives a limit of 1; an offset of (3,0) scales to (2.4,0) and is
		// then clamped to (1,0).
		if (enemy.SR != null && localPosition.magnitude > enemy.SR.size.y / 2f) {
			localPosition *= (enemy.SR.size.y / 2f / localPosition.magnitude);
		}
		if (enemy.SkinType == Enemy.ESkinType.Metal) {
			SimpleParticleItem particleByFullName = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyMetalOnHit", this.FXPlayParent);
			if (particleByFullName != null) {
				particleByFullName.transform.position = enemy.transform.position + localPosition;
				particleByFullName.PlayParticle();
			}
		} else if (enemy.SkinType == Enemy.ESkinType.Shell) {
			SimpleParticleItem particleByFullName2 = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyShellOnHit2", this.FXPlayParent);
			if (particleByFullName2 != null) {
				particleByFullName2.transform.position = enemy.transform.position + localPosition;
				particleByFullName2.PlayParticle();
			}
		} else {
			SimpleAnimFX simpleAnimFX = null;
			// A killing hit gets the BloodStyle01 splat at the enemy centre; a non-lethal hit gets
			// BloodStyle02 at the hit point.
			if (enemy.HasDead()) {
				simpleAnimFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("BloodStyle01", this.FXPlayParent);
				if (simpleAnimFX != null) {
					simpleAnimFX.transform.position = enemy.transform.position;
				}
				if (!string.IsNullOrEmpty(enemy.FXNameOnDead)) {
					string[] array = enemy.FXNameOnDead.Split(new char[]{
						'.'
					});
					// FXNameOnDead must be exactly "group.name"; any other shape logs an error and
					// returns, so the hit particle, plasma and critical effects below are skipped
					// too.
					if (array.Length != 2) {
						Debug.LogError("bad FXNameOnDead:" + enemy.FXNameOnDead);
						return;
					}
					SimpleAnimFX fXByName = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetFXByName(array[0], array[1], this.FXPlayParent);
					if (fXByName != null) {
						fXByName.transform.position = enemy.transform.position;
					}
				}
			} else {
				simpleAnimFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("BloodStyle02", this.FXPlayParent);
				if (simpleAnimFX != null) {
					// The splat is turned to the light sector's rotation.
					simpleAnimFX.transform.rotation = MonoSingleton<GamePlayCtrl>.Instance.LightSector.transform.rotation;
					simpleAnimFX.transform.position = enemy.transform.position + localPosition;
				}
			}
			SimpleParticleItem particleByFullName3 = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyOnHit2", this.FXPlayParent);
			if (particleByFullName3 != null) {
				particleByFullName3.transform.position = enemy.transform.position + localPosition;
				particleByFullName3.PlayParticle();
			}
		}
		if (bullet.BulletCategory == Bullet.EBulletCategory.Plasma) {
			SimpleAnimFX bloodFXByName = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("PlasmaHitFX", this.FXPlayParent);
			if (bloodFXByName != null) {
				bloodFXByName.transform.position = enemy.transform.position + localPosition;
			}
		}
		if (bullet.IsCritical) {
			SimpleParticleItem particleByFullName4 = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.OnCriticalHit", this.FXPlayParent);
			if (particleByFullName4 != null) {
				particleByFullName4.transform.position = enemy.transform.position + localPosition;
				particleByFullName4.PlayParticle();
			}
		}
		// The bullet's own hit particle plays at the enemy centre, not at the offset hit point.
		if (!string.IsNullOrEmpty(bullet.OnHitParticalEffect)) {
			SimpleParticleItem particleByFullName5 = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(bullet.OnHitParticalEffect, this.FXPlayParent);
			if (particleByFullName5 != null) {
				particleByFullName5.transform.position = enemy.transform.position;
				particleByFullName5.PlayParticle();
			}
		}
	}

	/// <summary>
	/// Same placement as PlayEnemyOnHitFx, but with no death branch, and every skin other than
	/// Metal is treated as flesh.
	/// </summary>
	public void PlayEnemyBodyPartOnHitFx(EnemyBodyPart bodyPart, Bullet bullet, Collider2D collision) {
		Vector3 localPosition = bullet.transform.position - bodyPart.transform.position;
		localPosition = new Vector3(localPosition.x * 0.8f, localPosition.y * 0.8f, 0f);
		if (bodyPart.SR != null && localPosition.magnitude > bodyPart.SR.size.y / 2f) {
			localPosition *= (bodyPart.SR.size.y / 2f / localPosition.magnitude);
		}
		// UseBulletPosShowFX recomputes the offset at 90% instead of 80%, so the effect lands
		// closer to the bullet.
		if (bodyPart.UseBulletPosShowFX) {
			localPosition = bullet.transform.position - bodyPart.transform.position;
			localPosition = new Vector3(localPosition.x * 0.9f, localPosition.y * 0.9f, 0f);
			if (bodyPart.SR != null && localPosition.magnitude > bodyPart.SR.size.y / 2f) {
				localPosition *= (bodyPart.SR.size.y / 2f / localPosition.magnitude);
			}
		}
		// If the offset point is farther from the world origin than the part itself, the effect
		// falls back to the part's centre.
		if ((bodyPart.transform.position + localPosition).magnitude > bodyPart.transform.position.magnitude) {
			localPosition = Vector3.zero;
		}
		if (bodyPart.BodyPartSkinType == Enemy.ESkinType.Metal) {
			SimpleParticleItem particleByFullName = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyMetalOnHit", this.FXPlayParent);
			if (particleByFullName != null) {
				particleByFullName.transform.position = bodyPart.transform.position + localPosition;
				particleByFullName.PlayParticle();
			}
		} else {
			SimpleAnimFX simpleAnimFX = null;
			simpleAnimFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("BloodStyle02", this.FXPlayParent);
			if (simpleAnimFX != null) {
				simpleAnimFX.transform.rotation = MonoSingleton<GamePlayCtrl>.Instance.LightSector.transform.rotation;
				simpleAnimFX.transform.position = bodyPart.transform.position + localPosition;
			}
			SimpleParticleItem particleByFullName2 = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyOnHit2", this.FXPlayParent);
			if (particleByFullName2 != null) {
				particleByFullName2.transform.position = bodyPart.transform.position + localPosition;
				particleByFullName2.PlayParticle();
			}
		}
		if (bullet.BulletCategory == Bullet.EBulletCategory.Plasma) {
			SimpleAnimFX bloodFXByName = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("PlasmaHitFX", this.FXPlayParent);
			if (bloodFXByName != null) {
				bloodFXByName.transform.position = bodyPart.transform.position + localPosition;
			}
		}
		if (bullet.IsCritical) {
			SimpleParticleItem particleByFullName3 = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.OnCriticalHit", this.FXPlayParent);
			if (particleByFullName3 != null) {
				particleByFullName3.transform.position = bodyPart.transform.position + localPosition;
				particleByFullName3.PlayParticle();
			}
		}
	}

	/// <summary>
	/// The shell offset is only 40% of the bullet distance and is clamped per axis to the sprite
	/// box; with no SpriteRenderer the effect sits at the shell's centre.
	/// </summary>
	public void PlayEnemyShellOnHitFx(ShellBody shell, Bullet bullet) {
		SimpleParticleItem particleByFullName = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyShellOnHit2", this.FXPlayParent);
		if (particleByFullName != null) {
			Vector3 localPosition = bullet.transform.position - shell.transform.position;
			localPosition = new Vector3(localPosition.x * 0.4f, localPosition.y * 0.4f, 0f);
			if (shell.SR != null) {
				if (Math.Abs(localPosition.y) > shell.SR.size.y / 2f) {
					localPosition.y = Mathf.Sign(localPosition.y) * shell.SR.size.y / 2f;
				}
				if (Math.Abs(localPosition.x) > shell.SR.size.x / 2f) {
					localPosition.x = Mathf.Sign(localPosition.x) * shell.SR.size.x / 2f;
				}
			} else {
				localPosition = Vector3.zero;
			}
			particleByFullName.transform.position = shell.transform.position + localPosition;
			particleByFullName.PlayParticle();
		}
	}
}
