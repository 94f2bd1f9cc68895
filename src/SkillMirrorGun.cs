using UnityEngine;

/// <summary>
/// For Duration seconds a mirror copy of the current gun fires backwards, at the point behind the
/// player.
/// </summary>
public class SkillMirrorGun : Skill
{
    public float Duration = 5f;

    protected Gun _mirrorGun;

    public override void RunSkillEffect()
    {
        Gun currGun = GamePlayCtrl.Instance.Player.CurrGun;
        GameObject copyGun = GameObject.Instantiate(currGun.gameObject, transform);
        copyGun.SetActive(true);
        copyGun.name = currGun.name;
        _mirrorGun = copyGun.GetComponent<Gun>();
        _mirrorGun.IsMirrorGun = true;
        // 自动瞄准会把目标改回前方
        _mirrorGun.CanAutoAim = false;
        _mirrorGun.NeedShakeCamera = false;
        _mirrorGun.TheLight = null;
        _mirrorGun.ShootTarget = GamePlayCtrl.Instance.LightSector.BackShootAtPoint;
        _mirrorGun.Fire();
        Invoke("OnSkillEffectFinish", Duration);
    }

    public override void OnSkillEffectFinish()
    {
        _mirrorGun.StopFire();
        GameObject.Destroy(_mirrorGun.gameObject);
        base.OnSkillEffectFinish();
    }
}
