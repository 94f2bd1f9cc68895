/*
 * A tentacle that cycles between hidden, coming out and knocked back. ActComeOut claims a slot and
 * swings at that slot's angle. Enough damage starts a knock-back tween, which then calls ActHidden
 * to free the slot and report through OnHidden.
 */
using UnityEngine;

using DG.Tweening;

public class ChaosTentacle : EnemyBodyPart {
	public delegate void OnHiddenDelegate(ChaosTentacle ct);
	public OnHiddenDelegate OnHidden;

	public enum EActState {
		Hidden,
		ComeOut,
		KnockBack,
	}
	public Transform ParentWrap;
	public Transform ColliderParent;
	public PolygonCollider2D SelfCollider;
	public LinarMovement BodyMov;

	protected int _sumOnHitHP = 0;

	public BossChaos.Style1Slot Slot;
	public EActState ActState = EActState.Hidden;
	public float HiddenDurationMin = 1;
	public float HiddenDurationMax = 3;
	public float SpeedMultiple = 1;
	public float StartLocalY = 6;
	public float KnockBackDuration = 0.3f;
	public int KnockBackHP = 1000;

	public void ActHidden() {
		ActState = EActState.Hidden;
		// The slot is released before the reference is dropped, so another tentacle can claim it.
		Slot.IsUsing = false;
		this.Slot = null;
		this.CleanBulletIdxList();
		this.gameObject.SetActive(false);
		if (this.OnHidden != null) {
			this.OnHidden(this);
		}
	}
	public void ActComeOut(BossChaos.Style1Slot slot) {
		ActState = EActState.ComeOut;
		this.transform.localPosition = new Vector3(0, StartLocalY, 0);
		this.gameObject.SetActive(true);
		Slot = slot;
		Slot.IsUsing = true;
		this.ParentWrap.localEulerAngles = new Vector3(0, 0, slot.Angle);
		this.SR.sortingOrder += RandomUtil.RandomIdx(3)+1;
		_sumOnHitHP = 0;
		this.SAnim.PlayAnimByName("Swing");
		// The frame rate scales with SpeedMultiple, e.g. 1.5 gives 22.5.
		this.SAnim.AnimDefList[0].FrameRate = 15 * this.SpeedMultiple;
		this.BodyMov.SetMoveSpeedMulti(this.SpeedMultiple);
	}
	public void ActKnockBack() {
		ActState = EActState.KnockBack;
		this.transform.DOLocalMoveX(0, 0.2f);
		this.transform.DOLocalMoveY(StartLocalY, KnockBackDuration).OnComplete(this.ActHidden);
	}
	public void ChangeCollider(int frameIdx) {
		// Expects a child named "frame_" plus the index; that child's points replace the live
		// collider's shape.
		Transform ctr = ColliderParent.Find("frame_" + frameIdx);
		PolygonCollider2D pldr = ctr.GetComponent<PolygonCollider2D>();
		SelfCollider.points = pldr.points;
	}
	protected override void OnHitOtherThings(Bullet bullet) {
		// Only a tentacle that is out counts damage, so knock-back starts once. A BulletProtect
		// bullet triggers it at once; other bullets do so at KnockBackHP total.
		if (ActState == EActState.ComeOut) {
			_sumOnHitHP += bullet.GetAtt();
			if (bullet.name == "BulletProtect" ||
				_sumOnHitHP >= KnockBackHP) {
				ActKnockBack();
			}
		}
	}
}
