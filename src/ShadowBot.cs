/*
 * A decoy with hit points. It loses one point whenever its trigger touches an enemy, an enemy body
 * part, a shell body or an enemy bullet, with a metal hit particle and sound each time. It ends
 * the shadow gun skill when the points reach zero. StartAutoAim turns on its aim area, which
 * retargets the copied gun.
 */
using UnityEngine;

public class ShadowBot : MonoBehaviour {
    public Gun CopyGun;
    public Transform CopyGunOrgTarget;
    public ShadowBotAutoAimArea AutoAimArea;

    public int HP = 2;

    protected void OnDamage()
    {
        HP--;

        SimpleParticleItem particle = GamePlayCtrl.Instance.PlayObjMgr.GetParticleByFullName("ParticleOnHitPools.BodyMetalOnHit", GamePlayCtrl.Instance.transform);
        if (particle != null)
        {
            particle.transform.position = transform.position;
            particle.PlayParticle();
        }

        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnMetal");

        // This tests equality, not <= 0. With HP 2 the skill ends on the second hit, and later
        // hits push HP below zero without calling it again.
        if( HP == 0 )
        {
            GamePlayCtrl.Instance.Player.SkillPackage.ShadowGun.OnSkillEffectFinish();
        }
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        // The checks run in order and each returns after one hit, so an object carrying several of
        // these components costs only one point.
        Enemy enemy = collision.gameObject.GetComponent<Enemy>();
        if( enemy != null )
        {
            OnDamage();
            return;
        }

        EnemyBodyPart part = collision.gameObject.GetComponent<EnemyBodyPart>();
        if (part != null)
        {
            OnDamage();
            return;
        }

        ShellBody shell = collision.gameObject.GetComponent<ShellBody>();
        if (shell != null)
        {
            OnDamage();
            return;
        }
        
        EnemyBullet enemyBullet = collision.gameObject.GetComponent<EnemyBullet>();
        if (enemyBullet != null)
        {
            OnDamage();
            return;
        }
    }

    public void StartAutoAim()
    {
        AutoAimArea.Owner = this;
        AutoAimArea.gameObject.SetActive(true);

        // The angle comes from the direction from the original target to the area, plus 90
        // degrees. For example, a direction along +X gives atan2 of 0 and a rotation of 90.
        Vector3 targetDir = AutoAimArea.transform.position - CopyGunOrgTarget.position;
        targetDir.Normalize();

        float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
        AutoAimArea.transform.rotation = Quaternion.Euler(0, 0,angle+90);
    }
}
