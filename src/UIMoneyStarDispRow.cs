/*
 * Both tweens start on every enable with the same Duration, so the row finishes rising just as its
 * text fades out and is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

// UIMoneyStarDisp 每次得星时复制出来的 "+N" 一行：飘起、淡出、然后删除自己
public class UIMoneyStarDispRow : MonoBehaviour {

	public Text TxtAmount;
	public float FloatUpDistance = 60f;
	public float Duration = 1f;

	void OnEnable () {
		transform.DOLocalMoveY (transform.localPosition.y + FloatUpDistance, Duration);
		TxtAmount.DOFade (0f, Duration).OnComplete (() => {
			Destroy (gameObject);
		});
	}
}
