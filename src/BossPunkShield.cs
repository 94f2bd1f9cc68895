/*
 * A shield enemy that takes hits until the damage it has taken reaches ReboundHP, then switches
 * once to Rebound and turns on its rebound bullet. The sprite reddens as damage builds. OnEnable
 * resets HP, state and color.
 */
using UnityEngine;
using DG.Tweening;

public class BossPunkShield : Enemy
{
    public enum EAct
    {
        Shield = 0,
        Rebound = 1
    }

    public EAct Act;
    public EnemyBullet ReboundBullet;
    public int ReboundHP = 800;

    public void OnEnable()
    {
        _hpCurrent = HPMax;
        Act = EAct.Shield;
        ReboundBullet.gameObject.SetActive(false);
        SR.color = new Color(1, 1, 1, 1);
    }

    protected override void OnHit(Bullet bullet, Collider2D collision, bool DoOnHitPESE = true, bool useHitPercent = false, float hitPercent = 1, bool cancelRecordBullet = false)
    {
        // Hits on the shield are never critical, and passing false for DoOnHitPESE skips the usual
        // hit effects.
        bullet.IsCritical = false;
        base.OnHit(bullet, collision, false, false, hitPercent, cancelRecordBullet);
        int hpDiff = HPMax - _hpCurrent;
        // factor is the damage taken over ReboundHP, capped at 1; e.g. 400 damage with ReboundHP
        // 800 gives 0.5 and tints the sprite to (1, 0.5, 0.5).
        float factor = (float)hpDiff / ReboundHP;
        if (factor > 1)
        {
            factor = 1;
        }
        SR.color = new Color(1, 1 - factor, 1 - factor, 1);
        if (hpDiff >= ReboundHP)
        {
            DoRebound();
        }
    }

    public void DoRebound()
    {
        // Only the first time the threshold is reached takes effect; later hits while in Rebound
        // return here.
        if (Act != EAct.Shield)
        {
            return;
        }
        Act = EAct.Rebound;
        ReboundBullet.gameObject.SetActive(true);

    }

    public void HideMe()
    {
        this.gameObject.SetActive(false);
    }
}
