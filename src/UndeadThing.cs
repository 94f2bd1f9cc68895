/*
 * Hit receiver for undead objects: on trigger contact with a live, damaging bullet it records the
 * bullet's Idx and calls OnBeHit on the bullet. A bullet with an Idx already recorded is ignored
 * until ResetMe clears the list. Other contacts go to overridable DoOther hooks.
 * OnBulletHitIndirectly sends hits not caused by physics through the same path.
 */
using System.Collections.Generic;

using UnityEngine;

public class UndeadThing : MonoBehaviour
{
    // --------------------------------------------------------------------
    // public field
    public UndeadWrap TheWrap;

    // --------------------------------------------------------------------

    // private field
    protected List<int> _beHitBulletIdxes = new List<int>();
    /// <summary>
    /// HideMe sets this to false.
    /// </summary>
    protected bool _isRunning = true;

    // --------------------------------------------------------------------
    // public function
    public void ResetMe()
    {
        // Clears the hit record so bullets that already hit can hit again; subclasses add their
        // own reset in ResetOtherThings.
        _beHitBulletIdxes.Clear();

        ResetOtherThings();
    }

    protected virtual void ResetOtherThings()
    {

    }

    public virtual void HideMe()
    {
        _isRunning = false;
        gameObject.SetActive(false);
    }

    // --------------------------------------------------------------------
    // main
    private void Awake()
    {
        // When the field is unassigned, the wrap is expected on the direct parent.
        if (TheWrap == null)
        {
            TheWrap = transform.parent.GetComponent<UndeadWrap>();
        }
    }

    private void Update()
    {
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        Bullet tmpBullet = collision.GetComponent<Bullet>();
        // Only a live bullet that can deal damage counts as a hit; anything else falls to
        // OnTriggerEnter2DDoOther.
        if (tmpBullet != null && !tmpBullet.HasDead() && tmpBullet.CanDamage)
        {
            // A linear search over the Idx list prevents one bullet from hitting more than once
            // until the next reset.
            if (_beHitBulletIdxes.Count > 0)
            {
                for(int i = 0; i < _beHitBulletIdxes.Count; ++i)
                {
                    if (tmpBullet.Idx == _beHitBulletIdxes[i])
                    {
                        return;
                    }
                }
            }

            // OnHit runs before the bullet is told it hit; the base version records the Idx, so
            // overrides should call it to keep the duplicate check working.
            OnHit(tmpBullet);

            // Reports the hit back to the bullet with arguments 1 and 9999.
            tmpBullet.OnBeHit(gameObject, 1, 9999);
        }
        else
        {
            OnTriggerEnter2DDoOther(collision);
        }
    }

    public void OnBulletHitIndirectly(Bullet bullet)
    {
        // Reuses the trigger path, so indirect hits are filtered and recorded the same way; a
        // bullet without a Collider2D is ignored.
        Collider2D bulletCollider = bullet.GetComponent<Collider2D>();
        if (bulletCollider != null)
        {
            OnTriggerEnter2D(bulletCollider);
        }
    }

    protected virtual void OnTriggerStay2D(Collider2D collision)
    {
        Bullet tmpBullet = collision.GetComponent<Bullet>();
        // Staying contact only counts for bullets flagged NeedRefreshIdx; the Idx check still
        // prevents a repeat of an Idx already recorded.
        if (tmpBullet != null && tmpBullet.NeedRefreshIdx && !tmpBullet.HasDead() && tmpBullet.CanDamage)
        {
            if (_beHitBulletIdxes.Count > 0)
            {
                for (int i = 0; i < _beHitBulletIdxes.Count; ++i)
                {
                    if (tmpBullet.Idx == _beHitBulletIdxes[i])
                    {
                        return;
                    }
                }
            }

            OnHit(tmpBullet);

            tmpBullet.OnBeHit(gameObject, 1, 9999);
        }
        else
        {
            OnTriggerStay2DDoOther(collision);
        }
    }

    protected virtual void OnHit(Bullet bullet)
    {
        // Adds the Idx even when it is already present; the callers above return before reaching
        // here in that case.
        _beHitBulletIdxes.Add(bullet.Idx);
    }

    protected virtual void OnTriggerEnter2DDoOther(Collider2D collision)
    {
    }

    protected virtual void OnTriggerStay2DDoOther(Collider2D collision)
    {
    }
}
