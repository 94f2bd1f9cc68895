using UnityEngine;

/// <summary>
/// 霰弹枪: a gun whose spread is made by sub guns, each aimed its own way, firing with it.
/// </summary>
public class ShotGun : Gun
{
    public Gun[] SubGuns;

    public override void Fire()
    {
        base.Fire();
        for (int i = 0; i < SubGuns.Length; i++)
        {
            SubGuns[i].Fire();
        }
    }

    public override void StopFire()
    {
        base.StopFire();
        for (int i = 0; i < SubGuns.Length; i++)
        {
            SubGuns[i].StopFire();
        }
    }

    public void SetAllSubGunLaunchStartTran(Transform launchStartTran)
    {
        for (int i = 0; i < SubGuns.Length; i++)
        {
            SubGuns[i].BulletLauchStartPointTrans = launchStartTran;
        }
    }
}
