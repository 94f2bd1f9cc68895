/*
 * Pooled popup effect: on each enable it resets to white at 0.4 scale, grows to full size in 0.3
 * s, then rises one unit while turning red over 0.7 s. When the tint finishes it returns itself to
 * its pool.
 */
using DG.Tweening;


using UnityEngine;

public class SekiroFX : MonoBehaviour
{
    public void OnEnable()
    {
        var sr = GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            sr.color = Color.white;
        }

        transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        transform.DOScale(1, 0.3f).OnComplete(() =>
            {
                transform.DOMoveY(transform.position.y + 1, 0.3f);
                // Without a SpriteRenderer there is no colour tween, so Recycle is never reached.
                if (sr != null)
                {
                    sr.DOColor(Color.red, 0.7f).OnComplete(Recycle);
                }
            });
    }

    public void Recycle()
    {
        // Only objects tagged as pool items are recycled; others stay active.
        PoolItemTag tag = GetComponent<PoolItemTag>();
        if (tag != null)
        {
            tag.RecycleMe();
        }
    }
}
