/*
 * Shows the bullet and grows it from ScaleBegin to ScaleEnd over Duration, then calls HideSelf.
 * ReuseReset starts this again each time a pooled bullet is reused.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class AutoScaleBullet : Bullet
{
    public float ScaleBegin = 0.1f;
    public float ScaleEnd = 0.5f;
    public float Duration = 0.3f;

    protected override void Awake()
    {
        base.Awake();
    }

    public void StartScale()
    {
        gameObject.SetActive(true);

        // Only x and y are scaled. z stays 1 so the sprite's depth scale is never changed.
        transform.localScale = new Vector3(ScaleBegin, ScaleBegin, 1);

        transform.DOScale(new Vector3(ScaleEnd, ScaleEnd, 1), Duration).OnComplete(HideSelf);
    }
    
    public void HideSelf()
    {

    }

    public override void ReuseReset()
    {
        base.ReuseReset();
        StartScale();
    }
}
