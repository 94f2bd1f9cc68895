/*
 * Plays hit and death effects fetched from the play object manager, each requested with
 * FXPlayParent. Each hit method offsets the effect from the target's centre toward the bullet and
 * shrinks the offset. For enemies and body parts the offset is clamped to half the sprite height;
 * for shells, to half the sprite size. The effects are then chosen by skin type, with extras added
 * for plasma bullets, critical hits and a bullet's own particle. Particle items are positioned and
 * then played, while anim FX items are only positioned. A null from the manager is skipped.
 */
using System;
using UnityEngine;

public class FXCtrl : MonoBehaviour {
	public Transform FXPlayParent;

	/// <summary>
	/// The returned FX is not positioned here.
	/// </summary>
	public void PlayFXByFullName(string name) {
		MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetFXByFullName(name, this.FXPlayParent);
	}

	public void PlayParticleByFullName(string fullName, Vector3 position) {
		SimpleParticleItem particle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(fullName, this.FXPlayParent);
		if (particle != null) {
			particle.transform.position = position;
			particle.PlayParticle();
		}
	}

	public void PlayEnemyOnHitFx(Enemy enemy, Bullet bullet, Collider2D collision) {
		// The offset is 80% of the enemy-to-bullet vector with z dropped, capped at half the
		// sprite height. For example, a bullet 2 units right gives 1.6; with a sprite height of 2,
		// that is scaled back to length 1 in the same direction.
		Vector3 localPosition = bullet.transform.position - enemy.transform.position;
		localPosition = new Vector3(localPosition.x * 0.8f, localPosition.y * 0.8f, 0f);
		if (enemy.SR != null && localPosition.magnitude > enemy.SR.size.y / 2f) {
			localPosition *= (enemy.SR.size.y / 2f / localPosition.magnitude);
		}
		// Metal and Shell skins get a single particle; every other skin gets blood FX plus a body
		// particle.
		if (enemy.SkinType == Enemy.ESkinType.Metal) {
			SimpleParticleItem metalParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyMetalOnHit", this.FXPlayParent);
			if (metalParticle != null) {
				metalParticle.transform.position = enemy.transform.position + localPosition;
				metalParticle.PlayParticle();
			}
		} else if (enemy.SkinType == Enemy.ESkinType.Shell) {
			SimpleParticleItem shellParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyShellOnHit2", this.FXPlayParent);
			if (shellParticle != null) {
				shellParticle.transform.position = enemy.transform.position + localPosition;
				shellParticle.PlayParticle();
			}
		} else {
			SimpleAnimFX bloodFX = null;
			// A dead enemy gets BloodStyle01 at its centre plus its FXNameOnDead. A living one
			// gets BloodStyle02 at the hit point, turned to match the light sector.
			if (enemy.HasDead()) {
				bloodFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("BloodStyle01", this.FXPlayParent);
				if (bloodFX != null) {
					bloodFX.transform.position = enemy.transform.position;
				}
				if (!string.IsNullOrEmpty(enemy.FXNameOnDead)) {
					// FXNameOnDead must split into two parts on '.'. Any other count logs an error
					// and returns, which also skips the body particle and the plasma, critical and
					// bullet effects below.
					string[] deadFXNameParts = enemy.FXNameOnDead.Split(new char[]{
						'.'
					});
					if (deadFXNameParts.Length != 2) {
						Debug.LogError("bad FXNameOnDead:" + enemy.FXNameOnDead);
						return;
					}
					SimpleAnimFX deadFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetFXByName(deadFXNameParts[0], deadFXNameParts[1], this.FXPlayParent);
					if (deadFX != null) {
						deadFX.transform.position = enemy.transform.position;
					}
				}
			} else {
				bloodFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("BloodStyle02", this.FXPlayParent);
				if (bloodFX != null) {
					bloodFX.transform.rotation = MonoSingleton<GamePlayCtrl>.Instance.LightSector.transform.rotation;
					bloodFX.transform.position = enemy.transform.position + localPosition;
				}
			}
			SimpleParticleItem bodyParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyOnHit2", this.FXPlayParent);
			if (bodyParticle != null) {
				bodyParticle.transform.position = enemy.transform.position + localPosition;
				bodyParticle.PlayParticle();
			}
		}
		if (bullet.BulletCategory == Bullet.EBulletCategory.Plasma) {
			SimpleAnimFX plasmaFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("PlasmaHitFX", this.FXPlayParent);
			if (plasmaFX != null) {
				plasmaFX.transform.position = enemy.transform.position + localPosition;
			}
		}
		if (bullet.IsCritical) {
			SimpleParticleItem criticalParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.OnCriticalHit", this.FXPlayParent);
			if (criticalParticle != null) {
				criticalParticle.transform.position = enemy.transform.position + localPosition;
				criticalParticle.PlayParticle();
			}
		}
		if (!string.IsNullOrEmpty(bullet.OnHitParticalEffect)) {
			SimpleParticleItem bulletParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(bullet.OnHitParticalEffect, this.FXPlayParent);
			if (bulletParticle != null) {
				// The bullet's own particle sits at the enemy's centre, not at the hit offset.
				bulletParticle.transform.position = enemy.transform.position;
				bulletParticle.PlayParticle();
			}
		}
	}

	/// <summary>
	/// Works like PlayEnemyOnHitFx for a body part, but has no dead branch, no bullet-specific
	/// particle and no shell case; a Shell part falls into the blood branch.
	/// </summary>
	public void PlayEnemyBodyPartOnHitFx(EnemyBodyPart bodyPart, Bullet bullet, Collider2D collision) {
		Vector3 localPosition = bullet.transform.position - bodyPart.transform.position;
		localPosition = new Vector3(localPosition.x * 0.8f, localPosition.y * 0.8f, 0f);
		if (bodyPart.SR != null && localPosition.magnitude > bodyPart.SR.size.y / 2f) {
			localPosition *= (bodyPart.SR.size.y / 2f / localPosition.magnitude);
		}
		// UseBulletPosShowFX recomputes the offset at 90% of the distance, so the effect sits
		// nearer the bullet; the clamp is the same.
		if (bodyPart.UseBulletPosShowFX) {
			localPosition = bullet.transform.position - bodyPart.transform.position;
			localPosition = new Vector3(localPosition.x * 0.9f, localPosition.y * 0.9f, 0f);
			if (bodyPart.SR != null && localPosition.magnitude > bodyPart.SR.size.y / 2f) {
				localPosition *= (bodyPart.SR.size.y / 2f / localPosition.magnitude);
			}
		}
		// If the offset would put the effect farther from the world origin than the part itself,
		// the effect is placed at the part's centre instead.
		if ((bodyPart.transform.position + localPosition).magnitude > bodyPart.transform.position.magnitude) {
			localPosition = Vector3.zero;
		}
		if (bodyPart.BodyPartSkinType == Enemy.ESkinType.Metal) {
			SimpleParticleItem metalParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyMetalOnHit", this.FXPlayParent);
			if (metalParticle != null) {
				metalParticle.transform.position = bodyPart.transform.position + localPosition;
				metalParticle.PlayParticle();
			}
		} else {
			SimpleAnimFX bloodFX = null;
			bloodFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("BloodStyle02", this.FXPlayParent);
			if (bloodFX != null) {
				bloodFX.transform.rotation = MonoSingleton<GamePlayCtrl>.Instance.LightSector.transform.rotation;
				bloodFX.transform.position = bodyPart.transform.position + localPosition;
			}
			SimpleParticleItem bodyParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyOnHit2", this.FXPlayParent);
			if (bodyParticle != null) {
				bodyParticle.transform.position = bodyPart.transform.position + localPosition;
				bodyParticle.PlayParticle();
			}
		}
		if (bullet.BulletCategory == Bullet.EBulletCategory.Plasma) {
			SimpleAnimFX plasmaFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName("PlasmaHitFX", this.FXPlayParent);
			if (plasmaFX != null) {
				plasmaFX.transform.position = bodyPart.transform.position + localPosition;
			}
		}
		if (bullet.IsCritical) {
			SimpleParticleItem criticalParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.OnCriticalHit", this.FXPlayParent);
			if (criticalParticle != null) {
				criticalParticle.transform.position = bodyPart.transform.position + localPosition;
				criticalParticle.PlayParticle();
			}
		}
	}

	/// <summary>
	/// Shell hits use 40% of the offset and clamp x and y separately to half the sprite's width and
	/// height. For example, an offset of (3, -1) becomes (1.2, -0.4); with size (2, 1), x clamps to
	/// 1 and y stays. Without a sprite renderer, the particle sits at the shell's centre.
	/// </summary>
	public void PlayEnemyShellOnHitFx(ShellBody shell, Bullet bullet) {
		SimpleParticleItem shellParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyShellOnHit2", this.FXPlayParent);
		if (shellParticle != null) {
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
			shellParticle.transform.position = shell.transform.position + localPosition;
			shellParticle.PlayParticle();
		}
	}
}
