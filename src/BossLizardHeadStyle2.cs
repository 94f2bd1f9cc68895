/*
 * Plays the boss's bite attack. StartAct resets the head to StartY, turns it by a random angle and
 * starts a chain of bites that alternates left and right through Invoke, each bite pushing the
 * head lower. GoBack cancels the chain and lifts the head above its start. The Disp methods choose
 * which of three object groups is shown.
 */
using UnityEngine;

using DG.Tweening;

public class BossLizardHeadStyle2 : MonoBehaviour {
	public enum EAct {
		Ready,
		BiteLeft,
		BiteRight,
		GoBack,
	}
	public EAct Act = EAct.Ready;
	public GameObject DispObj;
	public Simple2DAnimator SAnim;
	public GameObject BiteLeftThings;
	public GameObject BiteRightThings;
	public GameObject GoBackThings;
	public GameObject GoBackShells;

	public float StartY = 8.44f;
	public float BiteYMove = 1.4f;
	public float DoubleBiteYMove = 0.6f;
	public float BiteMoveDuration = 0.4f;
	public float DoubleBiteMoveDuration = 0.2f;
	public float BiteInterval = 2;
	public float DoubleBiteInterval = 0.6f;
	public float GoBackDuration = 1.2f;

	protected bool _hasDoubleBite = false;
	protected int _doubleBiteAt = 0;
	protected int _biteCnt = 0;

	public void StartAct() {
		// 取起始值
		this.DispObj.transform.localPosition = new Vector3(this.DispObj.transform.localPosition.x, StartY, this.DispObj.transform.localPosition.z);
		// Rotate adds to the current rotation, so the angle builds up across rounds.
		this.transform.Rotate(new Vector3(0, 0, RandomUtil.RandomIdx(361)));
		this._hasDoubleBite = false;
		this._biteCnt = 0;
		this._doubleBiteAt = RandomUtil.RandomIdx(2)+2;
		if (RandomUtil.RandomIdx(2) == 0) {
			BiteLeft();
		} else {
			BiteRight();
		}
	}
	public void BiteLeft() {
		Act = EAct.BiteLeft;
		_biteCnt++;
		this.SAnim.PlayAnimByName("BiteLeft");
		// Bite _doubleBiteAt and the one after it are quick. With _doubleBiteAt = 2 and the
		// defaults, bite 1 drops 1.4 over 0.4s and waits 2s, bites 2 and 3 drop 0.6 over 0.2s and
		// wait 0.6s, and bite 4 is normal again.
		if (_biteCnt == _doubleBiteAt ||
			_biteCnt == _doubleBiteAt+1) {
			// Each drop starts from the current y, so the head keeps sinking until GoBack.
			this.DispObj.transform.DOLocalMoveY(this.DispObj.transform.localPosition.y - DoubleBiteYMove, DoubleBiteMoveDuration);
			Invoke("BiteRight", DoubleBiteInterval);
		} else {
			this.DispObj.transform.DOLocalMoveY(this.DispObj.transform.localPosition.y - BiteYMove, BiteMoveDuration);
			Invoke("BiteRight", BiteInterval);
		}
	}
	public void BiteRight() {
		Act = EAct.BiteRight;
		_biteCnt++;
		this.SAnim.PlayAnimByName("BiteRight");
		if (_biteCnt == _doubleBiteAt ||
			_biteCnt == _doubleBiteAt + 1) {
			this.DispObj.transform.DOLocalMoveY(this.DispObj.transform.localPosition.y - DoubleBiteYMove, DoubleBiteMoveDuration);
			Invoke("BiteLeft", DoubleBiteInterval);
		} else {
			this.DispObj.transform.DOLocalMoveY(this.DispObj.transform.localPosition.y - BiteYMove, BiteMoveDuration);
			Invoke("BiteLeft", BiteInterval);
		}
	}
	public void GoBack() {
		// Repeat calls are ignored, so the retract tween and the light update run once per round.
		if (Act == EAct.GoBack) {
			return ;
		}
		CancelInvoke();
		Act = EAct.GoBack;
		this.SAnim.PlayAnimByName("GoBack");
		this.DispGoBackThings(false); // 縮回去時先不顯示 shell
		this.DispObj.transform.DOLocalMoveY(this.StartY+1, this.GoBackDuration);
		// 縮回去時 - 燈光需 update
		MonoSingleton<GamePlayCtrl>.Instance.NeedUpdateLight();
	}
	public void StopAct() {
		GoBack();
	}

	public void DispBiteLeftThings() {
		BiteLeftThings.SetActive(true);
		BiteRightThings.SetActive(false);
		GoBackThings.SetActive(false);
	}
	public void DispBiteRightThings() {
		BiteLeftThings.SetActive(false);
		BiteRightThings.SetActive(true);
		GoBackThings.SetActive(false);
	}
	public void DispGoBackThings(bool withShells = true) {
		BiteLeftThings.SetActive(false);
		BiteRightThings.SetActive(false);
		GoBackThings.SetActive(true);
		if (withShells) {
			GoBackShells.SetActive(true);
		} else {
			GoBackShells.SetActive(false);
		}
	}
}
