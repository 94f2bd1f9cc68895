/*
 * A breakable stick part that places its eye over one random shell and adds up bullet damage. When
 * the total reaches DeathHP it turns grey, rises and destroys its wrapper.
 */
using UnityEngine;

using DG.Tweening;

public class ChaosStick : EnemyBodyPart {
	public Transform ParentWrap;
	public LinarMovement BodyMov;
	public SpriteRenderer Eye;
	public Transform[] ValidShells;

	public int DeathHP = 300;

	public int _sumOnHitHP = 0;
	protected int _eyeIdx = 0;

	private bool _hasDead = false;

	protected override void Start() {
		base.Start();
		_eyeIdx = RandomUtil.RandomIdx(this.ValidShells.Length);
		_sumOnHitHP = 0;
		Eye.gameObject.SetActive(true);
		this.Eye.transform.localPosition = new Vector3(ValidShells[_eyeIdx].transform.localPosition.x, Eye.transform.localPosition.y, Eye.transform.localPosition.z);
	}
	public void GoDeath() {
		_hasDead = true;
		Eye.gameObject.SetActive(false);
		this.SR.color = new Color(0.2f, 0.2f, 0.2f);
		// Rises to local y 7 over 3 seconds, then destroys ParentWrap.
		this.transform.DOLocalMoveY(7, 3).OnComplete(()=>{
			Destroy(this.ParentWrap.gameObject);
		});
	}

	protected override void OnHitOtherThings(Bullet bullet) {
		_sumOnHitHP += bullet.GetAtt();
		// _hasDead keeps later hits from starting the death tween again.
		if (_hasDead == false && _sumOnHitHP >= DeathHP) {
			GoDeath();
		}
	}

	protected void Update() {
		if (this.transform.localPosition.y < -7) {
			Destroy(this.ParentWrap.gameObject);
		}
		// Reapplies the grey on every frame after death, overriding any other colour change.
		if (_hasDead == true && SR.color != new Color(0.2f, 0.2f, 0.2f)) {
			SR.color = new Color(0.2f, 0.2f, 0.2f);
		}
	}
}
