/*
 * Bullet effect: StartScale activates and resets it, tweens its scale from ScaleBegin to ScaleEnd
 * over Duration, then HideSelf deactivates it.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleBullet : Bullet {
	public float ScaleBegin = 0.1f;
	public float ScaleEnd = 0.5f;
	public float Duration = 0.3f;

	protected override void Awake ()
	{
		base.Awake ();
	}

	public void StartScale()
	{
		this.gameObject.SetActive(true);
		ReuseReset();
		this.transform.localScale = new Vector3(ScaleBegin, ScaleBegin, 1);
		// X and y scale together while z stays 1; OnComplete runs HideSelf only after the tween
		// finishes.
		this.transform.DOScale(new Vector3(ScaleEnd, ScaleEnd, 1), Duration).OnComplete(HideSelf);
	}

	public void HideSelf()
	{
		this.gameObject.SetActive(false);
	}
}
