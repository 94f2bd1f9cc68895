/*
 * Drives the defense bullets by giving each bullet entity an endless fade cycle. Each cycle fades
 * the sprite to full alpha, resets the bullet for reuse and gives it a new bullet index. It then
 * holds for StayDuration and fades down to 0.2 alpha while keeping the bullet's collider off.
 * Entities without a Bullet or SpriteRenderer component are skipped.
 */
using UnityEngine;
using DG.Tweening;

public class AbilityDefenseBallLv1 : Ability 
{
    public Rotater RT;
    public GameObject[] BulletEntities;
    public float FadeOutDuration = 0.7f;
    public float FadeInDuration = 0.3f;
    public float StayDuration = 0.9f;

    /// <summary>
    /// Holds one looping sequence per bullet entity, indexed like BulletEntities; slots for skipped
    /// entities stay null.
    /// </summary>
    protected Sequence[] _tweenSq;

    /// <summary>
    /// Each call kills any earlier sequences and builds fresh looping ones, so re-activation
    /// restarts the cycle.
    /// </summary>
    public override void UseAbility()
    {
        base.UseAbility();

        //停止前面的Tween
        if (_tweenSq != null)
        {
            for (int i = 0; i < _tweenSq.Length; ++i)
            {
                if (_tweenSq[i] != null)
                {
                    _tweenSq[i].Kill();
                }
            }
        }

        //建立Tween
        if (_tweenSq == null && BulletEntities != null && BulletEntities.Length > 0)
        {
            // The array is allocated only on the first call, so it keeps the size BulletEntities
            // had at that time.
            _tweenSq = new Sequence[BulletEntities.Length];
        }

        for (int i = 0; i < BulletEntities.Length; ++i)
        {
            Bullet tBullet = BulletEntities[i].GetComponent<Bullet>();
            if (tBullet == null) continue;

            var tSpriteRenderer = BulletEntities[i].GetComponent<SpriteRenderer>();
            if (tSpriteRenderer == null) continue;

            // Each activation starts the sprite at 0.3 alpha before the fades run.
            tSpriteRenderer.color = new Color(1, 1, 1, 0.3f);

            tSpriteRenderer.DOFade(1, FadeInDuration);

            _tweenSq[i] = DOTween.Sequence();
            _tweenSq[i].Append(
                tSpriteRenderer.DOFade(1, FadeInDuration).OnComplete(()=> { 
                    tBullet.ReuseReset();
                    tBullet.Idx = IdxMgr.GetNextBulletIdx();
                })
            );
            _tweenSq[i].Append(
                tSpriteRenderer.DOFade(0.2f, FadeOutDuration).SetDelay(StayDuration).OnUpdate(() => {
                    tBullet.StopCollider();
                })
            );
            // -1 loops forever, so only a later UseAbility kills these sequences.
            _tweenSq[i].SetLoops(-1);
        }
    }
}
