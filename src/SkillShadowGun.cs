/*
 * Runs a timed shadow copy of the player's current gun. RunSkillEffect clones a start point, then
 * under it clones the light sector's aim point and the current gun, fires the gun clone at the
 * copied aim point, moves the start point with a Movement component and adds a ShadowBot holding
 * the clone. After GetDuration seconds, OnSkillEffectFinish stops and destroys the clone and the
 * start point, then calls the base finish. CanUseAutoAim, set by the shadow auto-aim ability,
 * makes the bot start auto-aim.
 */
using UnityEngine;

public class SkillShadowGun : Skill
{
    public float Duration = 3F;
    public ShadowBot ShadowBotTpl;

    public bool CanUseAutoAim;

    public float GetDuration()
    {
        return Duration;
    }

    public Gun CopyGun;
    public GameObject StartLocationPoint;

    protected GameObject _copyStartPoint;

    public override void RunSkillEffect()
    {
        // Instantiate with a parent keeps the template's local offset under the new parent, so the
        // world position is set again explicitly.
        _copyStartPoint = GameObject.Instantiate(StartLocationPoint.gameObject, transform);
        _copyStartPoint.transform.position = StartLocationPoint.transform.position;

        //复制一个临时射击点
        GameObject shootPoint = GameObject.Instantiate(MonoSingleton<GamePlayCtrl>.Instance.LightSector.ShootAtPoint.gameObject, _copyStartPoint.transform);
        shootPoint.transform.position = MonoSingleton<GamePlayCtrl>.Instance.LightSector.ShootAtPoint.transform.position;

        GameObject copyGun = GameObject.Instantiate(
            MonoSingleton<GamePlayCtrl>.Instance.Player.CurrGun.gameObject, _copyStartPoint.transform);

        copyGun.SetActive(true);
        copyGun.name = MonoSingleton<GamePlayCtrl>.Instance.Player.CurrGun.name;
        CopyGun = copyGun.GetComponent<Gun>();
        // The target is a child of the moving start point, so the aim moves along with the shadow.
        CopyGun.ShootTarget = shootPoint.transform;
        //使射出的beat独立于Player
        CopyGun.IsShadowGun = true;
        //不能触发连击
        CopyGun.CanEffectByFastShooting = false;
        CopyGun.NeedShakeCamera = false;
        CopyGun.BulletLauchStartPointTrans = _copyStartPoint.transform;
        //不要跟踪小红点
        CopyGun.TheLight = null;
        // ShotGun sub-guns also get their launch start set to the shoot target.
        if (copyGun.GetComponent<ShotGun>() != null)
        {
            copyGun.GetComponent<ShotGun>().SetAllSubGunLaunchStartTran(CopyGun.ShootTarget);
        }
        CopyGun.Fire();

        Movement movement = _copyStartPoint.AddComponent<Movement>();
        movement.Direction = shootPoint.transform.position;
        movement.VelocityValue = 0.2f;

        GameObject bot = GameObject.Instantiate(ShadowBotTpl.gameObject, _copyStartPoint.transform);
        bot.transform.localPosition = Vector3.zero;
        // Up is set to the shoot point's position vector, then the local X and Y angles are zeroed
        // so only the Z rotation remains.
        bot.transform.up = shootPoint.transform.position;
        bot.transform.localEulerAngles = new Vector3(0f, 0f, bot.transform.localEulerAngles.z);
        bot.transform.localScale = Vector3.one;
        bot.gameObject.SetActive(true);
        ShadowBot shadowBotComp = bot.GetComponent<ShadowBot>();
        shadowBotComp.CopyGun = CopyGun;
        shadowBotComp.CopyGunOrgTarget = CopyGun.ShootTarget;
        if(CanUseAutoAim)
        {
            shadowBotComp.StartAutoAim();
        }

        // Invoked by name; CancelInvoke in OnSkillEffectFinish clears it when the finish runs
        // earlier.
        Invoke("OnSkillEffectFinish", GetDuration());
    }

    public override void OnSkillEffectFinish()
    {
        CancelInvoke();
        // The null checks cover a finish that runs without a prior RunSkillEffect.
        if (CopyGun != null)
        {
            CopyGun.StopFire();
            GameObject.Destroy(CopyGun.gameObject);
        }
        if(_copyStartPoint != null)
        {
            GameObject.Destroy(_copyStartPoint.gameObject);
        }

        base.OnSkillEffectFinish();
    }
}
