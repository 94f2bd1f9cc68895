/*
 * A shell part of the laser cannon's protection that flashes on hits and passes bullet attack to
 * its BossPunk owner's OnLaserCannonProtectDamaged.
 */
using DG.Tweening;

public class PunkLaserProtectBodyPart : EnemyBodyPart
{
    protected override void ShowOnHitColorEffect()
    {
        SR.color = new UnityEngine.Color(1, 1, 1, 1);
        SR.DOFade(0.7f, 0.2f);
    }

    protected override void OnHitOtherThings(Bullet bullet)
    {
        // Bullets with these three names hit the shell without dealing damage.
        if (bullet.name == "BulletProtect" || bullet.name == "BulletDefenseBall" || bullet.name == "TrapBullet")
        {
            return;
        }
        UnityEngine.Debug.Log("touched protect shell:" + bullet.name);
        BossPunk bp = (BossPunk)Owner;
        bp.OnLaserCannonProtectDamaged(bullet.GetAtt());
    }
}
