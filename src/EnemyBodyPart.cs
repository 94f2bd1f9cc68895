/*
 * Handles hits on one piece of an enemy. The trigger callbacks filter bullets, and OnHit applies
 * optional part HP, shows effects and forwards the damage to the owning Enemy. It then calls the
 * OnHitOtherThings hook for subclasses. A list of bullet Idx values stops one bullet from hitting
 * the same part more than once until CleanBulletIdxList empties it. Part HP is tracked only when
 * PartHPMax is above zero; otherwise the part never counts as dead and only the owner's HP
 * changes.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBodyPart : MonoBehaviour
{
    public Enemy Owner;
    public bool WithOwnerOnHitEff;
    public SpriteRenderer SR;
    public Simple2DAnimator SAnim;
    public Collider2D Colldr;
    public float DamagePercent = 1;
    public int PartHPMax = -1;
    public bool UseBulletPosShowFX;
    public Enemy.ESkinType BodyPartSkinType;
    public bool WithOwnerBulletIdx = true;

    protected int _hpCurrent;

    protected List<int> _beHitBulletIdxes = new List<int>();

    protected virtual void Awake()
    {
        if (SR == null)
        {
            SR = GetComponent<SpriteRenderer>();
        }
        if (SAnim == null)
        {
            SAnim = GetComponent<Simple2DAnimator>();
        }
        if(Colldr == null)
        {
            Colldr = GetComponent<Collider2D>();
        }
    }
    protected virtual void Start()
    {
        if (PartHPMax > 0)
        {
            _hpCurrent = PartHPMax;
        }
    }

    public void CleanBulletIdxList()
    {
        _beHitBulletIdxes.Clear();
    }
    protected virtual void OnPartDead(Bullet bullet)
    {
    }
    public bool HasPartDead()
    {
        // With PartHPMax left at -1, this is always false.
        if (PartHPMax > 0 && _hpCurrent <= 0)
        {
            return true;
        }
        return false;
    }
    protected virtual void ShowOnHitColorEffect()
    {
        // Flashes red over 0.1 seconds, then snaps back to white.
        SR.DOColor(Color.red, 0.1F).OnComplete(() =>
        {
            SR.color = Color.white;
        });
    }
    protected virtual void OnHit(Bullet bullet, Collider2D collision)
    {
        // Recording the Idx first means the trigger handlers reject later overlaps by the same
        // bullet.
        _beHitBulletIdxes.Add(bullet.Idx);
        if (PartHPMax > 0)
        {
            // Example: with PartHPMax 100, a bullet with attack 120 drops HP to -20, which is
            // clamped to 0 before OnPartDead runs.
            _hpCurrent -= bullet.GetAtt();
            if (_hpCurrent <= 0)
            {
                _hpCurrent = 0;
                OnPartDead(bullet);
            }
        }
        // Effects and sound play only while the part is alive, but the owner still takes damage
        // from the killing hit.
        if (!HasPartDead())
        {
            if (SR != null)
            {
                ShowOnHitColorEffect();
            }
            MonoSingleton<GamePlayCtrl>.Instance.FXCtrlObj.PlayEnemyBodyPartOnHitFx(this, bullet, collision);
            EnemySoundEffectCtrl.PlayOnBodyHitSound(this, bullet);
        }
        // Owner damage is scaled by DamagePercent and happens whether or not the part has HP of
        // its own.
        Owner.PublicOnHit(bullet, collision, WithOwnerOnHitEff, true, DamagePercent, true);
        OnHitOtherThings(bullet);
    }
    protected virtual void OnHitOtherThings(Bullet bullet)
    {
    }
    protected virtual void OnTriggerEnter2DDoOther(Collider2D collision)
    {
    }
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        var bullet = collision.GetComponent<Bullet>();
        if (bullet != null && !HasPartDead() && !bullet.HasDead() && bullet.CanDamage)
        {
            if(_beHitBulletIdxes.Count > 0)
            {
                for(int i = 0; i < _beHitBulletIdxes.Count; ++i)
                {
                    if(bullet.Idx == _beHitBulletIdxes[i])
                    {
                        return;
                    }
                }
            }
            int hpBefore = Owner.GetHpCurrent();
            OnHit(bullet, collision);
            // The damage passed to the bullet is the drop in the owner's HP; a drop from 1000 to
            // 940 reports 60.
            bullet.OnBeHit(gameObject, 1, hpBefore - Owner.GetHpCurrent());
        }
        else
        {
            // Anything that is not a bullet, and bullets rejected by the checks above, go to this
            // hook instead.
            OnTriggerEnter2DDoOther(collision);
        }
    }
    protected virtual void OnTriggerStay2D(Collider2D collision)
    {
        var bullet = collision.GetComponent<Bullet>();
        // Only bullets flagged NeedRefreshIdx are checked while they stay in the trigger; all
        // other bullets can hit only on entry.
        if (bullet != null && bullet.NeedRefreshIdx && !HasPartDead() && !bullet.HasDead() && bullet.CanDamage)
        {
            if (_beHitBulletIdxes.Count > 0)
            {
                for (int i = 0; i < _beHitBulletIdxes.Count; ++i)
                {
                    if (bullet.Idx == _beHitBulletIdxes[i])
                    {
                        return;
                    }
                }
            }
            // As on enter, the damage reported to the bullet is the drop in the owner's HP.
            int hpBefore = Owner.GetHpCurrent();
            OnHit(bullet, collision);
            bullet.OnBeHit(gameObject, 1, hpBefore - Owner.GetHpCurrent());
        }
    }
}
