#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
#endif

public class UIScrollFocus : MonoBehaviour {
	public Transform ParentTrans;
	public Button BtnPrev;
	public Button BtnNext;
	public GridLayoutGroup GLG;

	public Transform[] ChildrenTrans;

	public int CurrIdx;

	public float UnfocusScale = 0.4f;
	public float ChangeFocusAnimDuration = 0.3f;

	public bool UseItemButtonEnable = true;

	public float GridLen = 100;

	public event UnityAction OnFocusChanged;

	void Start () {
		DetectChildren ();

		if (BtnPrev != null) {
			BtnPrev.onClick.AddListener (FocusPrevious);
		}

		if (BtnNext != null) {
			BtnNext.onClick.AddListener (FocusNext);
		}
	}

	public void DetectChildren(){
		CurrIdx = -1;
		ChildrenTrans = new Transform[ParentTrans.childCount];
		for (int i = 0; i < ParentTrans.childCount; i++) {
			ChildrenTrans [i] = ParentTrans.GetChild (i);
		}

		GLG = ParentTrans.GetComponent <GridLayoutGroup> ();
		if (GLG != null) {
			GridLen = GLG.cellSize.x + GLG.spacing.x;
			RectTransform rectTransform = GLG.GetComponent <RectTransform> ();
			if (rectTransform != null) {
				rectTransform.sizeDelta = new Vector2 (GridLen * ParentTrans.childCount - GLG.spacing.x, rectTransform.rect.height);
			}
		}

		FocusNext ();
	}

	public void FocusPrevious(){
		if (CurrIdx == 0) {
			return;
		}
		CurrIdx--;
		AnimCurrent ();

		if (OnFocusChanged != null) {
			OnFocusChanged.Invoke ();
		}
	}


	public void FocusNext(){
		if (CurrIdx >= ChildrenTrans.Length - 1) {
			return;
		}
		CurrIdx++;
		AnimCurrent ();

		if (OnFocusChanged != null) {
			OnFocusChanged.Invoke ();
		}

	}

	public void AnimCurrent(bool skipAnim = false){
		if (ChildrenTrans == null || ChildrenTrans.Length == 0) {
			return;
		}

		if (!skipAnim) {
			ChildrenTrans [CurrIdx].DOScale (1, ChangeFocusAnimDuration);

		} else {
			ChildrenTrans [CurrIdx].localScale = Vector3.one;
			ChildrenTrans [CurrIdx].DOKill ();
		}

		RectTransform rectTransform = ParentTrans.GetComponent <RectTransform> ();
		if (rectTransform != null) {
			if (!skipAnim) {
				rectTransform.DOLocalMoveX (-(CurrIdx * GridLen), ChangeFocusAnimDuration);
			} else {
				rectTransform.DOKill ();
				rectTransform.localPosition = new Vector3 (-(CurrIdx * GridLen), rectTransform.localPosition.y, rectTransform.localPosition.z);
			}
		}

		for (int i = 0; i < ChildrenTrans.Length; i++) {
			Button childButton = ChildrenTrans [i].GetComponent <Button> ();
			if (CurrIdx == i) {
				if (childButton != null) {
					childButton.interactable = true;
				}

			} else {
				if (childButton != null) {
					childButton.interactable = false;
				}

				if (!skipAnim) {
					ChildrenTrans [i].DOScale (UnfocusScale, ChangeFocusAnimDuration / 3);
				} else {
					ChildrenTrans [i].DOKill ();
					ChildrenTrans [i].localScale = new Vector3 (UnfocusScale, UnfocusScale, UnfocusScale);
				}
			}
		}

		if (CurrIdx == 0) {
			if (BtnPrev != null) {
				BtnPrev.interactable = false;
				Image [] prevImgs = BtnPrev.GetComponentsInChildren <Image> ();
				if (prevImgs != null) {
					for (int i = 0; i < prevImgs.Length; i++) {
						prevImgs [i].color = Color.gray;
					}
				}

			}
		} else {
			if (BtnPrev != null) {
				BtnPrev.interactable = true;
				Image [] prevImgs = BtnPrev.GetComponentsInChildren <Image> ();
				if (prevImgs != null) {
					for (int i = 0; i < prevImgs.Length; i++) {
						prevImgs [i].color = Color.white;
					}
				}

			}
		}


		if (CurrIdx == ChildrenTrans.Length - 1) {
			if (BtnNext != null) {
				BtnNext.interactable = false;
				Image [] nextImgs = BtnNext.GetComponentsInChildren <Image> ();
				if (nextImgs != null) {
					for (int i = 0; i < nextImgs.Length; i++) {
						nextImgs [i].color = Color.gray;
					}
				}

			}
		} else {
			if (BtnNext != null) {
				BtnNext.interactable = true;
				Image [] nextImgs = BtnNext.GetComponentsInChildren <Image> ();
				if (nextImgs != null) {
					for (int i = 0; i < nextImgs.Length; i++) {
						nextImgs [i].color = Color.white;
					}
				}

			}
		}
	}

	public Transform GetCurrentFocus(){
		if (ChildrenTrans == null || ChildrenTrans.Length == 0) {
			return null;
		}
		return ChildrenTrans [CurrIdx];
	}
}
