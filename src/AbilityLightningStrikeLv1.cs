/*
 * Fires an assigned Gun, on a repeating timer, at one randomly picked ordinary enemy. UseAbility
 * starts the timer. The timer calls CheckNearEnemiesAndStrike, which moves the gun's launch point
 * onto the chosen enemy and puts the gun into its firing state. The gun's own Update then produces
 * the bullets.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 落雷能力
/// </summary>
public class AbilityLightningStrikeLv1 : Ability
{
    //提供能力所需要的枪
    public Gun Gun;

    public float Interval = 10.0f;

    public AbilityLightningStrikeLv1()
    {

    }

    /// <summary>
    /// 检查是否有附近的敌人
    /// </summary>
    /// <remarks>有的话，随机选择其中一个敌人的位置落雷</remarks>
    public void CheckNearEnemiesAndStrike()
    {
        // An enemy is a candidate only if it is not an EnemyBoss, EnemyCursedHeart or EnemyMandra
        // (or a subclass of one), sits below local y 4.5, and is not dead.
        Enemy[] enemies = GamePlayCtrl.Instance.EnemyParent.GetComponentsInChildren<Enemy>();
        if (enemies != null)
        {
            //需要是提供给普通怪
            List<Enemy> potentialEnemy = new List<Enemy>();
            for (int i = 0; i < enemies.Length; i++)
            {
                //排除主副BOSS
                if (typeof(EnemyBoss).IsAssignableFrom(enemies[i].GetType())
                    || typeof(EnemyCursedHeart).IsAssignableFrom(enemies[i].GetType())
                    || typeof(EnemyMandra).IsAssignableFrom(enemies[i].GetType()))
                {
                    continue;
                }

                if (enemies[i].transform.localPosition.y >= 4.5f)
                {
                    continue;
                }
                if (enemies[i].HasDead())
                {
                    continue;
                }

                potentialEnemy.Add(enemies[i]);
            }

            if (potentialEnemy.Count > 0)
            {
                int idx = RandomUtil.RandomIdx(potentialEnemy.Count, false);
                Enemy e = potentialEnemy[idx];
                // Gun.ShootBullet uses this point only when BulletLauchStartPointTrans is unset.
                // Fire itself shoots nothing; it only switches the gun to Firing.
                this.Gun.BulletLauchStartPoint = e.transform.position;
                this.Gun.Fire();
            }
        }
    }

    public override void UseAbility()
    {
        base.UseAbility();
        StartRun();
    }

    public void StartRun()
    {
        // CancelInvoke clears every pending Invoke on this component, so repeated UseAbility calls
        // don't stack timers. The first check runs at once and then every Interval seconds.
        // Interval is read only here, so later changes take effect only on the next StartRun.
        CancelInvoke();
        InvokeRepeating("CheckNearEnemiesAndStrike", 0.0f, Interval);
    }
}
