using UnityEngine;

/// <summary>
/// For Duration seconds a copy of the current gun fires beside it: GuardPlayer's Fire and StopFire
/// drive CopyGun while this skill is Running. A gun switch does not change the copy.
/// </summary>
public class SkillDoubleGun : Skill
{
    public float Duration = 5f;
    public Transform LaunchPoint;

    public Gun CopyGun;

    public override void RunSkillEffect()
    {
        Gun currGun = GamePlayCtrl.Instance.Player.CurrGun;
        GameObject copyGun = GameObject.Instantiate(currGun.gameObject, transform);
        copyGun.SetActive(true);
        copyGun.name = currGun.name;
        CopyGun = copyGun.GetComponent<Gun>();
        CopyGun.ShootTarget = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
        CopyGun.BulletLauchStartPointTrans = LaunchPoint;
        CopyGun.NeedShakeCamera = false;
        CopyGun.TheLight = null;
        // GuardPlayer.Fire 只在开始射击时带动副枪，所以正在射击时要马上开火
        if (GamePlayCtrl.Instance.Player.State == GuardPlayer.EState.Shooting)
        {
            CopyGun.Fire();
        }
        Invoke("OnSkillEffectFinish", Duration);
    }

    public override void OnSkillEffectFinish()
    {
        CopyGun.StopFire();
        GameObject.Destroy(CopyGun.gameObject);
        CopyGun = null;
        base.OnSkillEffectFinish();
    }
}
