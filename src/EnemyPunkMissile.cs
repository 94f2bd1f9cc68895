/*
 * A missile enemy that picks a random move speed and spin at start, and sweeps its sprite from a
 * sideways angle back to upright. On death it places an explosion bullet at its position with
 * ExplosionAtt as its attack, and shakes the camera.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class EnemyPunkMissile : Enemy
{
    public Rotater RT;
    public float SpeedMultiMin = 1f;
    public float SpeedMultiMax = 3f;
    public float RTSpeedMinMulti = 1f;
    public float RTSpeedMaxMulti = 3f;
    public float SRRotateDuration = 1.5f;
    public int ExplosionAtt = 200;
    public float CameraShakeDuration = 0.3f;
    public float CameraShakeStrenth = 0.3f;
    public string BommerBulletName = "PunkMissileExplosionBullet";

    protected override void Start()
    {
        BodyMovement.SetMoveSpeedMulti(UnityEngine.Random.Range(SpeedMultiMin, SpeedMultiMax));
        // The multipliers scale the current speed, so its sign (possibly flipped by the launch
        // point) is kept; e.g. speed 2 with multipliers 1 to 3 picks between 2 and 6.
        RT.Speed = UnityEngine.Random.Range(RTSpeedMinMulti * RT.Speed, RTSpeedMaxMulti * RT.Speed);
        // The sprite starts turned 90 degrees toward the side given by the spin sign, then tweens
        // to zero local rotation over SRRotateDuration.
        if (RT.Speed < 0)
        {
            SR.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
        else
        {
            SR.transform.localEulerAngles = new Vector3(0, 0, -90);
        }
        SR.transform.DOLocalRotate(Vector3.zero, SRRotateDuration);
    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);

        // The explosion bullet is fetched by name from the shared object manager under
        // BulletRuntimeParent.
        Bullet explosionBullet = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBulletByName(BommerBulletName, MonoSingleton<GamePlayCtrl>.Instance.BulletRuntimeParent);
        explosionBullet.transform.position = transform.position;
        explosionBullet.Att = ExplosionAtt;
        Camera.main.DOShakePosition(CameraShakeDuration, CameraShakeStrenth);
    }
}
