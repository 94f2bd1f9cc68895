/*
 * A laser bullet. StartBiuBiu plays "BiuBiu" and, after the laser cannon skill's BulletDuration,
 * calls EndBiuBiu, which turns the collider off and plays "EndBiuBiu".
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class LaserCannonBullet : Bullet
{
    public float GetBiuBiuDuration()
    {
        return GamePlayCtrl.Instance.Player.SkillPackage.LaserCannon.BulletDuration;
    }
    public void StartBiuBiu()
    {
        SAnimator.PlayAnimByName("BiuBiu");

        Invoke("EndBiuBiu", GetBiuBiuDuration());
    }

    public void EndBiuBiu()
    {
        StopCollider();
        SAnimator.PlayAnimByName("EndBiuBiu");
    }
}
