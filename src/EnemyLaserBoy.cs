/*
 * Flying laser enemy run as a timed sequence. It starts at local y 6.5 and tweens down to a random
 * height, then shows the aiming object. After LaserPrepareDuration it turns on the laser and
 * bullet, and after LaserAttackDuration it tweens back up to 6.5 and kills itself. Tween
 * completions drive the first and last steps, and OtherInUpdate compares Time.time against stored
 * start times for the two middle ones. OnDead hides every effect and kills any running tween.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyLaserBoy : Enemy
{
    public GameObject LaserFocusGO;//激光瞄准器的 GameObject

    public GameObject LaserGO;//激光器的 GameObject

    public EnemyBullet BulletGO;//射出子弹的 GameObject

    public float DistanceYMin = 2;//移动的 Y 最小值

    public float DistanceYMax = 3;//移动的 Y 最大值

    public float FlyDuration = 2.5f;//移动需要的时间

    public float LaserPrepareDuration = 3;//激光瞄准器的持续时间

    public float LaserAttackDuration = 1;//激光器的持续时间

    public DG.Tweening.Tweener FlyTweener;

    public GameObject LightLed;//发光源

    public EActions Action;//行动的枚举


    public enum EActions
    {
        FlyIn,//飞入
        LaserFocus,//激光瞄准
        LaserAttack,//激光攻击
        FlyOut
    }

    protected float _laserFocusStartTime;//开始瞄准的时间

    protected float _laserAttackStartTime;//开始攻击的时间


    /// <summary>
    /// Start does not call base.Start; it only sets the spawn height and begins the fly-in.
    /// </summary>
    protected override void Start()
    {
        this.transform.localPosition = new Vector3(0, 6.5f, 0);
        ActionFlyIn();
    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);
        LightLed.SetActive(false);

        LaserFocusGO.SetActive(false);

        LaserGO.SetActive(false);
        // Pending invokes on the bullet are cancelled before it is hidden.
        BulletGO.CancelInvoke();
        BulletGO.gameObject.SetActive(false);

        if(FlyTweener!=null)
        {
            FlyTweener.Pause();
            // Kill(false) stops the tween without completing it, so its OnComplete callback is not
            // run.
            FlyTweener.Kill(false);
        }
    }

    /// <summary>
    /// 死了
    /// </summary>
    public void KillSelf()
    {
        OnDead(null);
    }


    /// <summary>
    /// Example: aiming that starts at Time.time 10 with defaults switches to attack at 13, and the
    /// attack lasts until 14, when FlyOut runs.
    /// </summary>
    protected override void OtherInUpdate()
    {
        if (Action == EActions.LaserFocus && _laserFocusStartTime + LaserPrepareDuration <= Time.time)
        {
            ActionLaserAttack();
        }

        else if (Action == EActions.LaserAttack && _laserAttackStartTime + LaserAttackDuration <= Time.time)
        {
            FlyOut();
        }

    }

    /// <summary>
    /// 飞入
    /// </summary>
    public void ActionFlyIn()
    {
        Action = EActions.FlyIn;
        // Target height is random between DistanceYMin and DistanceYMax; reaching it starts the
        // aiming phase.
        FlyTweener = transform.DOLocalMoveY(Random.Range(DistanceYMin, DistanceYMax), FlyDuration).OnComplete(ActionLaserFocus);
    }

    /// <summary>
    /// 激光瞄准
    /// </summary>
    public void ActionLaserFocus()
    {
        if (HasDead())
        {
            return;
        }
        Action = EActions.LaserFocus;
        LaserFocusGO.SetActive(true);
        _laserFocusStartTime = Time.time;
    }

    /// <summary>
    /// 激光攻击
    /// </summary>
    public void ActionLaserAttack()
    {
        // Action changes even when the enemy is dead, so OtherInUpdate no longer sees LaserFocus.
        Action = EActions.LaserAttack;
        if (HasDead())
        {
            return;
        }
        LaserGO.SetActive(true);
        BulletGO.gameObject.SetActive(true);
        _laserAttackStartTime = Time.time;
    }

    /// <summary>
    /// 飞出
    /// </summary>
    public void FlyOut()
    {
        if (HasDead())
        {
            return;
        }
        LaserGO.SetActive(false);
        Action = EActions.FlyOut;
        // Completion calls KillSelf, which runs OnDead with a null bullet.
        FlyTweener = transform.DOLocalMoveY(6.5f, FlyDuration).OnComplete(KillSelf);
    }
}
