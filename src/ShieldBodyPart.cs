/*
 * A shield part that flashes on hits and passes each bullet's attack to its BossPunk owner's
 * ShieldOnHit.
 */
using UnityEngine;
using DG.Tweening;

public class ShieldBodyPart : EnemyBodyPart
{
    protected override void ShowOnHitColorEffect()
    {
        SR.color = new Color(1, 1, 1, 1);
        SR.DOFade(0.7f, 0.2f);
    }

    protected override void OnHitOtherThings(Bullet bullet)
    {
        BossPunk bp = (BossPunk)Owner;
        bp.ShieldOnHit(bullet.GetAtt());
    }
}
