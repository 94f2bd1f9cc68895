/*
 * A MonoBehaviour that shoots pooled bullets on a timer while it is in the Firing state. Fire and
 * StopFire only switch the state, start or stop a looped sound, and raise the stop event. Update
 * retargets through auto-aim when enabled. Once the fire time has passed, Update schedules the
 * next shot and calls ShootBullet. ShootBullet fetches a bullet by name, then sets its speed,
 * position, rotation and attack. It shakes the camera, plays sound, counts against the burst
 * limit, raises the shot event and flashes the light. Attack grows with upgrade level and, for
 * some guns, with the bonus held in the player's gun package.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// 枪
/// </summary>
/// <remarks>
/// 可配置发射方式，不同子弹，不同音效
/// </remarks>
public class Gun : MonoBehaviour
{
    public bool CanAutoAim;
    public bool WithAimRedLine;
    /// <summary>
    /// 发射的子弹的预设名
    /// </summary>
    public string BulletName;

    public Transform BulletRuntimeParent;

    public Transform ShootTarget;

    /// <summary>
    /// 速度偏移百分比
    /// </summary>
    /// <remarks>
    /// 子弹速度偏移仅针对使用枪速度作为子弹速度时
    /// 一个枪必须启用使用枪支速度，才能启用速度偏移
    /// </remarks>
    public bool WithSpeedShake;
    public float SpeedShakePercent = 0.3f;
    /// <summary>
    /// 每发射多少个发射物body后，彻底停止射击
    /// </summary>
    /// <remarks>
    /// 连续射击，会发射多个发射物body，可以通过设置这个值，达到连续射击几个后停止
    /// 目前只给火棒用
    /// </remarks>
    public int LimitStopBulletCnt;
    protected int _hasShotBullet;
    /// <summary>
    /// Counts bullets since the last limit stop. Other StopFire calls don't reset it, so a partial
    /// count carries into the next burst.
    /// </summary>
    protected int _bulletCntInLimit;
    //开火间隔
    public float FiringInterval = 1f;
    /// <summary>
    /// Starting below any Time.time means the first Update in the Firing state shoots at once.
    /// </summary>
    protected float _nextFireTime = -1f;
    public Transform BulletLauchStartPointTrans;
    public Vector3 BulletLauchStartPoint = Vector3.zero;
    public int Att = 100;

    //每次射击后镜头晃动
    public bool NeedShakeCamera;
    public float CameraShakeDuration = 0.1f;
    public float CameraShakeStrenth = 0.05f;
    public bool NeedShakeFadeOut = true;

    //抖动瞄准
    public bool NeedAimShake;
    public float AimShakeRange = 0.1f;

    //射击声音
    public bool PlayShotSound = true;

    /// <summary>
    /// 枪支射击的子弹速度
    /// </summary>
    public float LaunchSpeed = 200.0f;
    /// <summary>
    /// 是否使用枪支射击的速度
    /// </summary>
    /// <remarks>
    /// 使用枪的速度作为子弹速度
    /// 或者启用子弹的自身速度
    /// </remarks>
    public bool UseGunLaunchSpeed = true;

    //是否启用被急速射击技能影响的射速
    public bool CanEffectByFastShooting;

    public EState State = EState.Idle;
    public bool IsLoopShotSound;
    public AudioSource LoopShotSound;

    #region Events
    public UnityAction OnBulletShotEvt;
    public UnityAction OnStopFireEvt;
    #endregion

    //控制第一枪播放声音
    bool _isFirstShot;

    //是否镜面枪
    public bool IsMirrorGun = false;

    //是否幻影枪
    public bool IsShadowGun = false;

    //是否能够使用武器升级包加成
    public bool CanUseUpAtt = false;

    public enum EGunFireType
    {
        None = 0,
        Fast = 1,//速射
        Mid = 2,//中间
    }

    public enum EState
    {
        Idle = 0,
        Firing = 1,
    }

    /// <summary>
    /// 射击开火时的灯光
    /// </summary>
    public Light TheLight;
    public float LightDuration = 0.1f;

    public int UpgradeLevel = 0;
    //升级包属性
    public float PercentPerUpgrade = 0.06f;

    public EGunFireType GunFireType = EGunFireType.None;

    protected virtual void Start()
    {
        // Only an exact empty string is caught here. The object is then disabled, so its Update
        // never runs.
        if(BulletName == string.Empty)
        {
            Debug.LogError("some gun has no bullet name");
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 开始射击的方法
    /// </summary>
    public virtual void Fire()
    {
        // _isFirstShot is set and the looped sound started only on the change from Idle to Firing.
        // Calling Fire again while already firing changes nothing.
        if (State == EState.Idle)
        {
            _isFirstShot = true;
            if(IsLoopShotSound && LoopShotSound != null)
            {
                LoopShotSound.Play();
            }
        }
        State = EState.Firing;
    }

    /// <summary>
    /// 停止射击的方法
    /// </summary>
    /// <remarks>
    /// 当自动枪支的射击时间到后，调用
    /// </remarks>
    public virtual void StopFire()
    {
        if (IsLoopShotSound && LoopShotSound != null)
        {
            LoopShotSound.Stop();
        }
        // OnStopFireEvt is raised only if the gun was actually firing, but the looped sound is
        // stopped either way.
        if (State != EState.Idle && OnStopFireEvt != null)
        {
            OnStopFireEvt();
        }
        State = EState.Idle;
    }

    /// <summary>
    /// 让发射的子弹角度，正对准目标
    /// </summary>
    /// <param name="bullet"></param>
    public void FaceToTarget(Bullet bullet)
    {
        //自动瞄准抖动
        Vector3 aimShakeOffset = Vector3.zero;
        if (NeedAimShake)
        {
            // The offset lies within a circle of radius AimShakeRange around the target, in the XY
            // plane only.
            Vector2 shake = Random.insideUnitCircle * AimShakeRange;
            aimShakeOffset.x = shake.x;
            aimShakeOffset.y = shake.y;
        }

        // With no target, aimDir stays zero; Normalize leaves it zero and Atan2(0, 0) gives 0, so
        // the bullet gets a -90 degree rotation. The direction is measured from the gun's
        // transform, not from the launch point. Example: a target straight to the right gives
        // angle 0 and rotation -90, turning the bullet's up axis right.
        Vector3 aimDir = Vector3.zero;
        if (ShootTarget != null && ShootTarget.gameObject != null)
        {
            //正对目标
            aimDir = ShootTarget.position + aimShakeOffset - transform.position;
        }
        //标准化dir
        aimDir.Normalize();
        //目标与坐标轴正向之间形成的夹角的弧度值
        float angle = Mathf.Atan2(aimDir.y, aimDir.x) * Mathf.Rad2Deg;
        //偏差90度，因为炸弹本身的方向实际是向上的
        bullet.transform.rotation = Quaternion.Euler(0, 0, angle - 90.0f);
    }

    /// <summary>
    /// 射击时镜头抖动
    /// </summary>
    public virtual void ShakeCamera()
    {
        if (NeedShakeCamera)
        {
            // This is a DOTween shake of the main camera with vibrato 20 and randomness 90. It
            // needs a camera tagged MainCamera.
            Camera.main.DOShakePosition(CameraShakeDuration, CameraShakeStrenth, 20, 90.0f, NeedShakeFadeOut);
        }
    }

    /// <summary>
    /// 升级指定等级
    /// </summary>
    public virtual void SetUpgradeLevelUp()
    {
        UpgradeLevel++;
    }

    public virtual void SetUpgradeLevel(int lv)
    {
        UpgradeLevel = lv;
    }

    /// <summary>
    /// 总的攻击力
    /// </summary>
    public virtual int GetAtt()
    {
        // Each upgrade level adds PercentPerUpgrade of base Att. Each bonus is cast to int
        // separately, which truncates it: with Att 100, a package percent of 0.155 adds 15.
        int retAtt = Att + (int)(Att * (UpgradeLevel * PercentPerUpgrade));
        if (CanUseUpAtt)
        {
            retAtt += (int)(Att * GamePlayCtrl.Instance.Player.GunPackage.GetAttUpPercent());
        }
        return retAtt;
    }

    /// <summary>
    /// 生成一个子弹，设置出生点，设置速度方向以及速度大小，射击声音
    /// </summary>
    public virtual void ShootBullet()
    {
        // A target is needed even when the launch point is set directly. Update has already moved
        // _nextFireTime forward, so a skipped shot still costs one interval.
        if (ShootTarget == null || ShootTarget.gameObject == null)
        {
            Debug.LogWarning("no ShootTarget error");
            return;
        }
        Transform bulletParent = BulletRuntimeParent;
        if(bulletParent == null)
        {
            //子弹的父物体，统一放一处
            bulletParent = GamePlayCtrl.Instance.BulletRuntimeParent;
        }
        Bullet bullet = GamePlayCtrl.Instance.PlayObjMgr.GetBulletByName(BulletName, bulletParent);
        if (bullet == null)
        {
            Debug.LogError("can not get a bullet");
            return;
        }

        //设置枪发射时的子弹速度
        if (UseGunLaunchSpeed)
        {
            if (WithSpeedShake)
            {
                // Example: LaunchSpeed 200 with SpeedShakePercent 0.3 gives a speed between 140
                // and 260. With UseGunLaunchSpeed off, the gun sets no speed.
                float currLaunchSpeed = LaunchSpeed + Random.Range(-SpeedShakePercent * LaunchSpeed, SpeedShakePercent * LaunchSpeed);
                bullet.SetVeloctiy(Vector2.up, currLaunchSpeed);
            }
            else
            {
                bullet.SetVeloctiy(Vector2.up, LaunchSpeed);
            }
        }

        //出生点的出生位置
        if (BulletLauchStartPointTrans != null)
        {
            // A launch transform takes priority. A BulletLauchStartPoint set from outside matters
            // only when no transform is assigned.
            bullet.transform.position = BulletLauchStartPointTrans.position;
        }
        else
        {
            bullet.transform.position = BulletLauchStartPoint;
        }
        FaceToTarget(bullet);

        //子弹攻击力
        bullet.Att = GetAtt();

        ShakeCamera();

        //部分枪不需要每发射一个子弹，就播放一次枪支音效，比如恐怖之神
        //恐怖之神只在开始射击时，播放枪支音效
        if (PlayShotSound && !IsLoopShotSound)
        {
            // The sound is looked up by the game object's name. The first-shot flag is passed in
            // before it is cleared below.
            GamePlayCtrl.Instance.SoundEffectOM.PlayGunShotSound(this.gameObject.name, _isFirstShot);
        }
        if (_isFirstShot)
        {
            _isFirstShot = false;
        }

        _hasShotBullet++;
        // Example: with LimitStopBulletCnt 3, firing stops after the third bullet and the count
        // resets. A value of zero or less never stops firing.
        if (LimitStopBulletCnt > 0)
        {
            _bulletCntInLimit++;
            if (_bulletCntInLimit >= LimitStopBulletCnt)
            {
                _bulletCntInLimit = 0;
                StopFire();
            }
        }

        if (OnBulletShotEvt != null)
        {
            OnBulletShotEvt();
        }

        //射击+亮灯
        if (TheLight != null)
        {
            this.TheLight.gameObject.SetActive(true);
            // Each shot turns the light on and schedules its own TurnOffLight. A pending call from
            // an earlier shot can switch the light off sooner than LightDuration after a later
            // one.
            Invoke("TurnOffLight", this.LightDuration);
        }
    }

    //关灯
    public void TurnOffLight()
    {
        if(TheLight != null)
        {
            TheLight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取运行时，考虑了急速射击技能影响的开火间隔
    /// </summary>
    public float GetRuntimeFireInterval()
    {
        if (!CanEffectByFastShooting)
            return this.FiringInterval;

        float speedPercent = 1.0f;
        // Example: FiringInterval 1 with a running FastShooting addition of 0.3 gives 0.7 seconds.
        // An addition of 1 or more gives zero or less, so Update then shoots every frame.
        if (GamePlayCtrl.Instance.Player.SkillPackage.FastShooting.State == Skill.EState.Running)
        {
            speedPercent -= GamePlayCtrl.Instance.Player.SkillPackage.FastShooting.GetRuntimeAdditionPercent();
            return this.FiringInterval * speedPercent;
        }
        else
        {
            return this.FiringInterval;
        }
    }

    protected virtual void Update()
    {
        if (GameGlobalConf.AutoAim > 0 && CanAutoAim)
        {
            // While auto-aim is on, ShootTarget is overwritten every frame with the auto-aim
            // area's target, or else the light sector's shoot point.
            Transform target = GamePlayCtrl.Instance.AutoAimArea.GetAutoAimTarget();
            if (target == null)
            {
                target = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
            }
            ShootTarget = target;
        }

        if (State == EState.Firing && Time.time >= _nextFireTime)
        {
            // At most one bullet is fired per frame, and the next fire time counts from now. So an
            // interval shorter than a frame acts as one frame, and lag is not caught up.
            _nextFireTime = Time.time + GetRuntimeFireInterval();
            ShootBullet();
        }
    }
}
