/*
 * Runs a boss fight. After sliding in, the boss picks random attacks in a chain: missile volleys,
 * a drill thrust, a laser cannon guarded by protect groups, or a timed summon. In the main chain
 * each attack ends by scheduling the next through Invoke, and the wait depends on StateStyle.
 * DOTween callbacks and per-frame checks in OtherInUpdate move the drill, cannon and summon
 * through their phases. OnHitNotDieDo aborts a drill or cannon prepare when enough HP is lost, and
 * advances StateStyle as lost HP grows. Missile settings, follow-up flags and phase states are
 * shared with queued callbacks, so changing them affects callbacks already pending, and Start
 * tunes HP and thresholds by mode and difficulty.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BossPunk : EnemyBoss
{
    public enum EStateStyle
    {
        State1,
        State2,
        State3
    }

    /// <summary>
    /// Moves only forward, State1 to State2 to State3, in CheckStateChange. The current value picks
    /// action delays, missile volume, the protect-group pool, the summon spawner and the summon
    /// length.
    /// </summary>
    public EStateStyle StateStyle = EStateStyle.State1;
    /// <summary>
    /// Its local z rotation feeds the spawn-circle offset of summons, and it is set running on
    /// entering State3. Hard setup speeds it by 1.4x.
    /// </summary>
    public Rotater RT;
    /// <summary>
    /// Local Y the boss slides to on entry, starting from Y 8 set in Start.
    /// </summary>
    public float SetPointLocalY = 4;
    public GameObject HeadUp;
    public GameObject HeadDown;
    public GameObject MissileGuns;
    public SpriteRenderer[] HitEffectSRs;
    public Tweener TwHeadDown;
    public float ActionDelayState1 = 2;
    public float ActionDelayState2 = 1;
    public float ActionDelayState3 = 0.5f;
    /// <summary>
    /// Fractions of HP lost, from GetLoseHPPercent, at which the state advances. With 0.3 the
    /// switch to State2 comes once 30% of HPMax is gone. Hard and BossP2Lv2 set them to 0.25 and
    /// 0.7.
    /// </summary>
    public float GoState2Percent = 0.3f;
    public float GoState3Percent = 0.7f;
    public enum EActState
    {
        Enter,
        Missiles,
        LaserBoysSummon,
        LaserCannon,
        Drill,
    }
    public BossPunkMissileLaunchPoint[] MissileLauchLeftPoints;
    public BossPunkMissileLaunchPoint[] MissileLauchRightPoints;
    /// <summary>
    /// These three fields carry volley settings from LaunchMissilesSeq or LaunchMissilesConcurrent
    /// to ActionMissiles. A delayed ActionMissiles reads them when it fires, so another launch call
    /// made before then changes that volley.
    /// </summary>
    protected int _missileCnt = 6;
    protected int _lauchStyle = 1;
    protected float _seqLauchInterval = 1;

    public EActState ActState = EActState.Enter;
    protected EActState _lastActState = EActState.Enter;
    protected EActState _lastUpActState = EActState.Enter;
    protected EActState _lastDownActState = EActState.Enter;
    public GameObject ProtecterGO;
    public GameObject BadDamageGO;
    public GameObject StateChangeGO;

    /// <summary>
    /// Count of upcoming RunNextAction picks that run with the narrower range; it is set to 3 after
    /// a summon.
    /// </summary>
    protected int _summonCD = 0;

    /*
     * Drill
     */
    public enum EDrillState
    {
        NotStart,
        Preparing,
        Attack,
        Fail,
    }
    /// <summary>
    /// Only Preparing is acted on by the update and hit checks. Attack and Fail last until the
    /// retract tween ends and resets the state to NotStart.
    /// </summary>
    protected EDrillState _drillState = EDrillState.NotStart;
    protected float _drillPrepareStartAt;
    public float DrillPrepareDuration = 3;
    public GameObject DrillGO;
    protected Tweener DrillTweener;
    public string SoundDrillStart;
    /// <summary>
    /// Stays 0 until the drill finishes lowering one second in, then holds the HP at that moment.
    /// While it is 0 the loss computed on hit is negative, so the drill cannot fail in its first
    /// second.
    /// </summary>
    protected int _drillStartHp;
    /// <summary>
    /// HP the boss must lose during drill preparation for the drill to abort. With 550, going from
    /// 5000 to 4450 HP fails it.
    /// </summary>
    public int DrillFailHpReduce = 550;
    /// <summary>
    /// Cleared by summons that run drills on a timer, so those drills end without starting another
    /// action. RunNextAction sets it again.
    /// </summary>
    protected bool _needActionAfterDrill = true;
    private bool _hasShowedDrillCaution = false;

    /*
     * LaserCannon
     */
    public enum ELaserCannonState
    {
        NotStart,
        Preparing,
        FocusAttack,
        Attack,
        Fail,
    }
    /// <summary>
    /// As with the drill, only Preparing responds to the timer and to hits. FocusAttack and Attack
    /// wait on the delayed attack and the roll-back.
    /// </summary>
    protected ELaserCannonState _laserCannonState = ELaserCannonState.NotStart;
    /// <summary>
    /// Total damage the shown protect group must take, through OnLaserCannonProtectDamaged, to
    /// force an early focused attack.
    /// </summary>
    public int ProtectCanDamage = 120;
    public BossPunkLaserProtectGroup[] LaserCannonProtect1Grps;
    public BossPunkLaserProtectGroup[] LaserCannonProtect2Grps;
    public BossPunkLaserProtectGroup[] LaserCannonProtect3Grps;
    /// <summary>
    /// Swapped into the State2 and State3 pools by Start for Hard arcade and BossP2Lv2.
    /// </summary>
    public BossPunkLaserProtectGroup[] LaserCannonProtect2HardGrps;
    public BossPunkLaserProtectGroup[] LaserCannonProtect3HardGrps;
    protected BossPunkLaserProtectGroup _currentLaserCannonPG;
    public GameObject LaserCannonGun;
    public GameObject LaserPreparePEGO;
    public GameObject LaserProtectOnHitPEGO;
    public EnemyBullet LaserCannonBullet;
    public Simple2DAnimator LaserS2D;
    public float LaserCannonPrepareDuration = 5;
    protected int _protectDamaged = 0;
    /// <summary>
    /// Set to 999999 on prepare, so the timed attack waits until ShowAProtectGrp sets the real
    /// start a second later.
    /// </summary>
    protected float _laserCannonPrepareStartTime;
    /// <summary>
    /// HP loss during laser preparation that aborts the cannon. The start HP stays 0 until a
    /// protect group appears, so there is no abort in the first second.
    /// </summary>
    public int LaserCannonFailHPReduce = 600;
    protected int _laserCannonStartHP;
    public string SoundLaserCannonPrepare;
    public string SoundLaserCannonAttack;
    /// <summary>
    /// Cleared by summons that schedule cannons, so their roll-back does not start another action.
    /// </summary>
    protected bool _needNextActionAfterLaserCannon = true;
    private bool _hasShowedLPCaution = false;

    /*
     * Shield
     */
    public ShieldBodyPart ShieldBody;
    /// <summary>
    /// Running total from ShieldOnHit, reset at each summon and whenever it reaches
    /// ShieldBadDamageHP.
    /// </summary>
    protected int _shieldDamaged;
    public float ShieldDurationState1 = 2;
    public float ShieldDurationState2 = 2.5f;
    public float ShieldDurationState3 = 3f;
    protected float _currentSummonTime;
    public EnemySpawnerStyle02 SummonS1;
    public EnemySpawnerStyle02 SummonS2;
    public EnemySpawnerStyle02 SummonS3;
    protected EnemySpawnerStyle02 _currentSummon;
    public int ShieldBadDamageHP = 600;
    public float LaserBoySummonDurationS1 = 20;
    public float LaserBoySummonDurationS2 = 30;
    public float LaserBoySummonDurationS3 = 30;
    /// <summary>
    /// Start time of the current summon; it is only compared while a summon instance exists.
    /// </summary>
    protected float _summonStartTime = 999999;
    public EnemySpawnerStyle02 AngrySpawner;

    /// <summary>
    /// Last player HP seen by CheckPlayerHPInUpdate, so a sound plays once per change.
    /// </summary>
    protected int _lastRecPlayerHP = -1;

    public float GetActionDelay()
    {
        if(StateStyle == EStateStyle.State1)
        {
            return ActionDelayState1;
        }
        else if(StateStyle == EStateStyle.State2)
        {
            return ActionDelayState2;
        }
        else if(StateStyle == EStateStyle.State3)
        {
            return ActionDelayState3;
        }
        // Falls back to the State1 delay if StateStyle matches no branch.
        return ActionDelayState1;
    }

    public void LauchMissileLeft(int positionIdx)
    {
        // positionIdx must be a valid index into the array, or the access throws.
        MissileLauchLeftPoints[positionIdx].Launch();
    }

    public void LauchMissileRight(int positionIdx)
    {
        MissileLauchRightPoints[positionIdx].Launch();
    }

    public void StartBodySwing()
    {
        // Loops forever between the current local Y and 3.9, one second each way. After entry that
        // is between 4 and 3.9.
        transform.DOLocalMoveY(3.9f, 1).SetLoops(-1, LoopType.Yoyo);
    }

    public void StartHeadUpBreath()
    {
        // Eases the upper head to -0.1 in half a second, then HeadUpSwing loops it between -0.1
        // and 0.1, 2.5 seconds each way.
        HeadUp.transform.DOLocalMoveY(-0.1f, 0.5f).OnComplete(HeadUpSwing);
        Debug.Log("StartHeadDownBreath");
    }

    protected void HeadUpSwing()
    {
        HeadUp.transform.DOLocalMoveY(0.1f, 2.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void StartHeadDownBreath()
    {
        // Same pattern as the upper head: it settles at -1.67, then loops to -2.1. The laser
        // cannon kills all HeadDown tweens and calls this again on roll-back.
        HeadDown.transform.DOLocalMoveY(-1.67f, 0.5f).OnComplete(HeadDownSwing);
        Debug.Log("StartHeadDownBreath");
    }

    protected void HeadDownSwing()
    {
        TwHeadDown = HeadDown.transform.DOLocalMoveY(-2.1f, 1.5f).SetLoops(-1, LoopType.Yoyo);
    }

    public void StartMissileGunsBreath()
    {
        MissileGuns.transform.DOLocalMoveY(-1.1f, 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    public void ShowOnBadDamaged()
    {
        // The sound plays on about half the calls; the flash and camera shake always run.
        if (RandomUtil.RandomBool())
        {
            GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkBadDamaged");
        }
        BadDamageGO.SetActive(true);
        Camera.main.DOShakePosition(0.3f, 0.3f, 10, 90,true);

        // A later bad-damage event moves the hide on, so each shows for the full 2.5 seconds.
        CancelInvoke("HideBadDamaged");
        Invoke("HideBadDamaged", 2.5f);
    }

    protected void HideBadDamaged()
    {
        BadDamageGO.SetActive(false);
    }

    public void CheckStateChange()
    {
        // Both checks run in one call, so a single large hit that crosses both thresholds moves
        // State1 straight to State3. With defaults, going from 20% to 75% lost HP runs both blocks
        // and plays both sounds.
        var loseP = GetLoseHPPercent();
        if(loseP >= GoState2Percent && StateStyle == EStateStyle.State1)
        {
            StateStyle = EStateStyle.State2;
            StateChangeGO.SetActive(true);
            Invoke("HideStateChangeGO", 3);
            GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkStateChange");
        }
        if(loseP >= GoState3Percent && StateStyle == EStateStyle.State2)
        {
            GameBGMCtrl.Instance.PlayBGMByName("RockPart2");
            StateStyle = EStateStyle.State3;
            RT.State = Rotater.EState.Running;
            StateChangeGO.SetActive(true);
            Invoke("HideStateChangeGO", 3);
            GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkStateChange");

            // A caution is set never to show again only if it was shown during this fight, once
            // the last state is reached.
            if (_hasShowedDrillCaution)
            {
                UICautionsCtrl.SetCautionNeverShow("BossPunk_Drill");
            }
            if (_hasShowedLPCaution)
            {
                UICautionsCtrl.SetCautionNeverShow("BossPunk_LaserProtect");
            }
        }
    }

    public void HideStateChangeGO()
    {
        StateChangeGO.SetActive(false);
    }

    protected override void Start()
    {
        base.Start();
        // Resets the rotater and parks the boss at local Y 8, above its set point, before
        // ActionEnter slides it down.
        RT.transform.localEulerAngles = new Vector3(0,0,0);
        transform.localPosition = new Vector3(0, 8, 0);
        SR.sortingOrder = 32030;

        // ActionEnter only starts a 3-second tween, so the tuning below is in place before any
        // attack reads the delays or HP.
        ActionEnter();

        /*
         * Gen Difficulty
         */
        if (
            GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade
            && GamePlayCtrl.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal
            )
        {
            // Normal arcade slows the action delays: State1's 2 becomes 2.2 and State3's 0.5
            // becomes 0.6.
            ActionDelayState1 *= 1.1F;
            ActionDelayState2 *= 1.1F;
            ActionDelayState3 *= 1.2F;
            int killedPunkCnt = GameStatistic.GetStatNumber(GameStatistic.EItem.BossPunkNormalKillCnt);
            // A Normal fight with no recorded kill gets 12% less HP: HPMax 10000 becomes 8800, and
            // current HP is reset to match.
            if (killedPunkCnt == 0)
            {
                float reducePercent = 0.12f;
                HPMax -= (int)(reducePercent * HPMax);
                _hpCurrent = HPMax;
                Debug.Log("Boss HP reduced:" + (int)(reducePercent * HPMax));
            }
        }

        if (
            GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade
            && GamePlayCtrl.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard
            )
        {
            // Hard adds 10%, so 10000 becomes 11000 with current HP refilled. It also shows the
            // protector, speeds the rotater, lowers the State2 threshold and uses the harder
            // protect groups with a 5.2-second cannon prepare.
            HPMax = HPMax + (int)(0.1F * HPMax);
            _hpCurrent = HPMax;
            ProtecterGO.SetActive(true);
            RT.Speed = RT.Speed * 1.4f;
            GoState2Percent = 0.25f;
            GoState3Percent = 0.7f;
            LaserCannonProtect2Grps = LaserCannonProtect2HardGrps;
            LaserCannonProtect3Grps = LaserCannonProtect3HardGrps;
            LaserCannonPrepareDuration = 5.2f;
        }
        if (
            GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless
            && GamePlayCtrl.Instance.EndlessLevelMode.NextToGoType
            == EndlessLevelModeCtrl.ENextToGoType.BossP2Lv2
            )
        {
            // The BossP2Lv2 endless stage applies the same tuning as Hard arcade.
            HPMax = HPMax + (int)(0.1F * HPMax);
            _hpCurrent = HPMax;
            ProtecterGO.SetActive(true);
            RT.Speed = RT.Speed * 1.4f;
            GoState2Percent = 0.25f;
            GoState3Percent = 0.7f;
            LaserCannonProtect2Grps = LaserCannonProtect2HardGrps;
            LaserCannonProtect3Grps = LaserCannonProtect3HardGrps;
            LaserCannonPrepareDuration = 5.2f;
        }
    }

    protected override void OnBulletForceHitDo(Bullet bullet)
    {
        
    }

    protected override void OtherInUpdate()
    {
        // These run every frame. The drill and laser timers fire attacks after their prepare time,
        // the summon timer ends the summon, and the player HP watch plays sounds.
        CheckForDrillAttackInUpdate();
        CheckLaserCannonAttackInUpdate();
        CheckSummonEndInUpdate();

        CheckPlayerHPInUpdate();
    }

    protected override void OnHitNotDieDo(Bullet bullet)
    {
        // The abort checks run before CheckStateChange, so they use the same HP drop that may also
        // advance the state.
        CheckForDrillFailOnHit();
        CheckLaserCannonOnHit();

        CheckStateChange();

        // Flashes the lower head red for 0.1 seconds, then sets it back to white.
        var headDownSR = HeadDown.GetComponent<SpriteRenderer>();
        headDownSR.DOColor(Color.red, 0.1f).OnComplete(delegate ()
        {
            headDownSR.color = Color.white;
        });
    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);
        // Cancels every pending Invoke on this component: the next action, delayed volleys, timed
        // drills, cannons and angry spawns.
        CancelInvoke();

        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkDead");
    }

    /*
     * ACTION
     */

    public void ActionEnter()
    {
        ActState = EActState.Enter;
        transform.DOLocalMoveY(SetPointLocalY, 3).OnComplete(DoAfterEnter);
    }

    public void DoAfterEnter()
    {
        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkEnter");
        StartBodySwing();
        StartHeadUpBreath();
        StartHeadDownBreath();
        StartMissileGunsBreath();

        // Random.Range with ints excludes the upper bound, so this fires 6 to 9 missiles one
        // second apart, with the next action 7 seconds after the volley starts.
        int cnt = UnityEngine.Random.Range(6, 10);
        LaunchMissilesSeq(cnt, 1, 7, 0);
    }

    public void DelayToRunNextAction()
    {
        // Missiles schedule RunNextAction themselves through DoAfterMissiles. Drill, cannon and
        // summon endings come here instead and wait the state's action delay.
        Invoke("RunNextAction", GetActionDelay()); 
    }
    public void RunNextAction()
    {
        // While _summonCD is above 0 the pick range drops from 4 to 3 and the counter counts down.
        // A summon sets it to 3, so the next three picks run with choice 3 before 4 returns.
        int choice = 4;
        if(_summonCD > 0)
        {
            choice = 3;
            _summonCD--;
        }
        int actionIdx = RandomUtil.RandomIdx(choice);
        if(actionIdx == 0)
        {
            LaunchMissilesAuto();
        }
        else if(actionIdx == 1)
        {
            // Reset here because a summon may have cleared these flags for its timed drills or
            // cannons.
            _needActionAfterDrill = true;
            ActionDrill();
        }
        else if(actionIdx == 2)
        {
            _needNextActionAfterLaserCannon = true;
            ActionLaserCannon();
        }
        else if(actionIdx == 3)
        {
            ActionLaserBoySummon();
            _summonCD = 3;
        }
    }

    public void LauchMissilesState1()
    {
        int style = 1;
        if(RandomUtil.RandomIdx(1, true) == 0)
        {
            style = 2;
        }
        if(style == 1)
        {
            // Sequential style: with cnt 8 this fires 8 missiles about a second apart, and the
            // next action follows after 9.5 seconds.
            int cnt = UnityEngine.Random.Range(6, 10);
            LaunchMissilesSeq(cnt, 1, cnt + 1.5f, 0);
        }
        else
        {
            // Concurrent style: one wave of six missiles, with the next action after 5 seconds
            // plus the action delay.
            LaunchMissilesConcurrent(1, 5, GetActionDelay());
        }
    }

    public void LauchMissilesState2()
    {
        int style = 1;
        if (RandomUtil.RandomIdx(1, true) == 0)
        {
            style = 2;
        }
        if (style == 1)
        {
            // 10 to 14 missiles 0.8 seconds apart. The next action comes at 6 seconds, so it can
            // start while the volley is still launching.
            int cnt = UnityEngine.Random.Range(10, 15);
            LaunchMissilesSeq(cnt, 0.8f, 6, 0);
        }
        else
        {
            LaunchMissilesConcurrent(2, 4, GetActionDelay());
        }
    }

    public void LauchMissilesState3()
    {
        int style = 1;
        if (RandomUtil.RandomIdx(1, true) == 0)
        {
            style = 2;
        }
        if (style == 1)
        {
            // 15 to 19 missiles 0.6 seconds apart, with the next action at 7 seconds.
            int cnt = UnityEngine.Random.Range(15, 20);
            LaunchMissilesSeq(cnt, 0.6f, 7, 0);
        }
        else
        {
            // Three waves 3 seconds apart.
            LaunchMissilesConcurrent(3, 3, GetActionDelay());
        }
    }

    public void LaunchMissilesAuto()
    {
        if(StateStyle == EStateStyle.State1)
        {
            LauchMissilesState1();
        }
        else if(StateStyle == EStateStyle.State2)
        {
            LauchMissilesState2();
        }
        else if (StateStyle == EStateStyle.State3)
        {
            LauchMissilesState3();
        }
    }

    public void LaunchMissilesSeq(int cnt, float interval, float nextActionDelay, float delay, bool needNextAction = true)
    {
        _missileCnt = cnt;
        _lauchStyle = 1;
        _seqLauchInterval = interval;

        // With a delay, ActionMissiles reads the shared fields when it fires, not now.
        if (delay > 0)
        {
            Invoke("ActionMissiles", delay);
        }
        else
        {
            ActionMissiles();
        }

        // The follow-up is timed from this call: delay plus nextActionDelay, so after entry it is
        // 0 + 7 = 7 seconds.
        if (needNextAction)
        {
            Invoke("DoAfterMissiles", delay + nextActionDelay);
        }
    }

    public void LaunchMissilesConcurrent(int wave, float interval, float endDelay, bool needNextAction = true)
    {
        _missileCnt = 6;
        _lauchStyle = 2;

        float totalWaveDelay = 0;

        // Waves fire at 0, interval, 2×interval and so on. With wave 3 and interval 3 they fire at
        // 0, 3 and 6 seconds, totalWaveDelay is 9, and DoAfterMissiles follows at 9 plus endDelay.
        for(int i = 0; i < wave; ++i)
        {
            Invoke("ActionMissiles", i * interval);
            totalWaveDelay += interval;
        }

        if (needNextAction)
        {
            Invoke("DoAfterMissiles", totalWaveDelay + endDelay);
        }

        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkConMissile");
    }

    public void ActionMissiles()
    {
        // ShowAProtectGrp skips showing a protect group unless ActState is still LaserCannon, so
        // setting ActState here affects a pending cannon.
        ActState = EActState.Missiles;
        List<BossPunkMissileLaunchPoint> points = new List<BossPunkMissileLaunchPoint>();
        for (int i = 0; i < MissileLauchLeftPoints.Length; ++i)
        {
            points.Add(MissileLauchLeftPoints[i]);
        }
        for (int i = 0; i < MissileLauchRightPoints.Length; ++i)
        {
            points.Add(MissileLauchRightPoints[i]);
        }
        // Shuffled indices give a random firing order over all points. The i % 6 lookups below
        // need at least six points in total.
        int[] idxs = new int[points.Count];
        for (int i = 0; i < idxs.Length; ++i)
        {
            idxs[i] = i;
        }
        RandomUtil.Shuffle(idxs);
        
        if(_lauchStyle == 1)
        {
            float currentDelay = 0;
            for (int i = 0; i < _missileCnt; ++i)
            {
                // Each gap is random within ±20% of the interval and added to a running total, so
                // each point gets an absolute launch time. With interval 1 the gaps are 0.8 to 1.2
                // seconds. Counts above six reuse the same shuffled points in order.
                int idxSeq = i % 6;

                float delay = UnityEngine.Random.Range(_seqLauchInterval - _seqLauchInterval * 0.2f, _seqLauchInterval + _seqLauchInterval * 0.2f);
                points[idxs[idxSeq]].LaunchWithDelay(currentDelay + delay);
                currentDelay += delay;
            }
        }
        else
        {
            for (int i = 0; i < _missileCnt; ++i)
            {
                // All missiles launch now. _missileCnt is 6 here, so each of the first six
                // shuffled points fires once.
                int idxSeq = i % 6;

                points[idxs[idxSeq]].Launch();
            }
        }
    }

    public void DoAfterMissiles()
    {
        RunNextAction();
    }

    /*
     * DRILL
     */

    public void ActionDrill()
    {
        ActState = EActState.Drill;
        PrepareDrill();
    }

    public void PrepareDrill()
    {
        _drillState = EDrillState.Preparing;
        // The prepare timing starts now; CheckForDrillAttackInUpdate attacks after
        // DrillPrepareDuration seconds.
        _drillPrepareStartAt = Time.time;
        _drillStartHp = 0;
        DrillGO.SetActive(true);
        // The drill appears at a random X within ±0.271 and lowers from -0.18 to -1 in one second.
        // Only then is the start HP recorded.
        DrillGO.transform.localPosition = new Vector3(UnityEngine.Random.Range(-0.271f, 0.271f), -0.18f, 0);
        DrillTweener = DrillGO.transform.DOLocalMoveY(-1, 1).OnComplete(delegate()
        {
            _drillStartHp = _hpCurrent;
        });

        if (RandomUtil.RandomBool())
        {
            GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkDrill");
        }

        // The caution tip is shown once per fight, and CheckStateChange reads this flag.
        if (!_hasShowedDrillCaution)
        {
            UICanvas.Instance.CautionsCtrl.CheckAndShowTip("BossPunk_Drill");
            _hasShowedDrillCaution = true;
        }
    }

    public void CheckForDrillAttackInUpdate()
    {
        if(_drillState != EDrillState.Preparing)
        {
            return;
        }
        // With the default 3 seconds, a drill prepared at time 10 attacks on the first frame at or
        // after 13, unless it failed first.
        if(_drillPrepareStartAt + DrillPrepareDuration <= Time.time)
        {
            DoDrillAttack();
        }
    }

    public void DoDrillAttack()
    {
        // Leaving Preparing stops both the timer check and the hit-fail check.
        _drillState = EDrillState.Attack;
        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkDrillAttackEF");
        DrillTweener.Pause();
        //attack
        DrillTweener = DrillGO.transform.DOLocalMoveY(-2.55f, 0.2f).OnComplete(delegate ()
        {
            DrillGO.transform.DOLocalMoveY(-0.18f, 0.3f).SetDelay(0.1f).OnComplete(delegate ()
            {
                DrillGO.SetActive(false);
                _drillState = EDrillState.NotStart;
                if (_needActionAfterDrill)
                {
                    DoAfterDrill();
                }
            });
        });
    }

    public void CheckForDrillFailOnHit()
    {
        if(_drillState != EDrillState.Preparing)
        {
            return;
        }
        // Start HP 5000 and current 4400 give 600, which meets 550 and aborts.
        int reduce = _drillStartHp - _hpCurrent;
        if(reduce >= DrillFailHpReduce)
        {
            DoDrillFail();
        }
    }

    public void DoDrillFail()
    {
        // Fail also stops further checks; the drill retracts in 0.2 seconds before the next
        // action.
        _drillState = EDrillState.Fail;
        ShowOnBadDamaged();

        DrillTweener.Pause();
        //fail
        DrillTweener = DrillGO.transform.DOLocalMoveY(-0.18f, 0.2f).OnComplete(delegate ()
        {
            DrillGO.SetActive(false);
            _drillState = EDrillState.NotStart;
            if (_needActionAfterDrill)
            {
                DoAfterDrill();
            }
        });
    }

    public void DoAfterDrill()
    {
        DelayToRunNextAction();
    }

    /*
     * LASER CANNON
     */

    public void ActionLaserCannon()
    {
        ActState = EActState.LaserCannon;
        DoLaserCannonPerpare();
    }

    public void DoLaserCannonPerpare()
    {
        _laserCannonPrepareStartTime = 999999;
        _laserCannonStartHP = 0;
        _protectDamaged = 0;

        _laserCannonState = ELaserCannonState.Preparing;

        // Clears any group left from an earlier cannon before a new one is picked.
        HideAllProtectGrps();

        // Kills the breathing loop so the lower head can drop to -2.2; LaserCannonRollBack
        // restarts breathing.
        HeadDown.transform.DOKill();
        HeadDown.transform.DOLocalMoveY(-2.2f, 0.4f).SetLoops(0);

        LaserCannonGun.SetActive(true);
        LaserCannonGun.transform.localPosition = new Vector3(0, -0.59f, 0);
        // The gun slides from -0.59 to -1.13 in 0.4 seconds, then the prepare effect turns on.
        LaserCannonGun.transform.DOLocalMoveY(-1.13f, 0.4f).OnComplete(delegate() {
            LaserPreparePEGO.SetActive(true);
            });

        // The protect group, start time and start HP come one second later.
        Invoke("ShowAProtectGrp", 1.0f);

        if (!_hasShowedLPCaution)
        {
            UICanvas.Instance.CautionsCtrl.CheckAndShowTip("BossPunk_LaserProtect");
            _hasShowedLPCaution = true;
        }
    }

    protected void LaserCannonRollBack()
    {
        // Shared by success and failure. It turns off the laser and effects, restarts head
        // breathing, and hides the gun after a 0.2-second retract; only then does the follow-up
        // start, if the flag allows.
        LaserProtectOnHitPEGO.SetActive(false);
        LaserCannonBullet.gameObject.SetActive(false);
        LaserS2D.gameObject.SetActive(false);
        LaserPreparePEGO.SetActive(false);
        StartHeadDownBreath();
        LaserCannonGun.transform.DOLocalMoveY(-0.59f, 0.2f).OnComplete(delegate() {
            LaserCannonGun.SetActive(false);
            if (_needNextActionAfterLaserCannon)
            {
                DoActionAfterLaserCannon();
            }
            });

        HideAllProtectGrps();
    }

    protected void HideAllProtectGrps()
    {
        for (int i = 0; i < LaserCannonProtect1Grps.Length; ++i)
        {
            LaserCannonProtect1Grps[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < LaserCannonProtect2Grps.Length; ++i)
        {
            LaserCannonProtect2Grps[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < LaserCannonProtect3Grps.Length; ++i)
        {
            LaserCannonProtect3Grps[i].gameObject.SetActive(false);
        }

        // Sets the last chosen group's rotater running again, undoing the stop made by
        // FocusAttack.
        if(_currentLaserCannonPG != null)
        {
            _currentLaserCannonPG.RT.State = Rotater.EState.Running;
        }
    }

    protected void ShowAProtectGrp()
    {
        // Returns if another action has replaced ActState during the one-second wait.
        if(ActState != EActState.LaserCannon)
        {
            return;
        }
        if(StateStyle == EStateStyle.State1)
        {
            int idx = RandomUtil.RandomIdx(LaserCannonProtect1Grps.Length);
            _currentLaserCannonPG = LaserCannonProtect1Grps[idx];
            _currentLaserCannonPG.gameObject.SetActive(true);
        }
        else if (StateStyle == EStateStyle.State2)
        {
            int idx = RandomUtil.RandomIdx(LaserCannonProtect2Grps.Length);
            _currentLaserCannonPG = LaserCannonProtect2Grps[idx];
            _currentLaserCannonPG.gameObject.SetActive(true);
        }
        else if (StateStyle == EStateStyle.State3)
        {
            int idx = RandomUtil.RandomIdx(LaserCannonProtect3Grps.Length);
            _currentLaserCannonPG = LaserCannonProtect3Grps[idx];
            _currentLaserCannonPG.gameObject.SetActive(true);
        }
        // The prepare countdown and the HP-loss baseline start here, not in DoLaserCannonPerpare.
        _laserCannonPrepareStartTime = Time.time;
        _laserCannonStartHP = _hpCurrent;
    }

    public void CheckLaserCannonAttackInUpdate()
    {
        if(_laserCannonState != ELaserCannonState.Preparing)
        {
            return;
        }
        // With the 5-second default, a group shown at time 20 fires at 25 unless the cannon is
        // aborted or focused first.
        if(_laserCannonPrepareStartTime + LaserCannonPrepareDuration <= Time.time)
        {
            Debug.Log("CheckLaserCannonAttackInUpdate ok");
            DoLaserCannonAttack();
        }
    }

    public void DoLaserCannonAttack()
    {
        // Also reached from FocusAttack 1.6 seconds after the protect group breaks.
        _laserCannonState = ELaserCannonState.Attack;

        LaserS2D.gameObject.SetActive(true);
        LaserCannonBullet.gameObject.SetActive(true);
        HideAllProtectGrps();
        LaserS2D.PlayAnimByName("Boom");

        Camera.main.DOShakePosition(2.0f, 0.4f, 10, 90, true);
    }

    public void PlayLaserCannonOverAnim()
    {
        LaserS2D.PlayAnimByName("Over");
    }

    public void LaserCannonRollBackSuccess()
    {
        LaserCannonRollBack();
        // The state resets right after the roll-back tweens start, so the checks stop before the
        // gun finishes retracting.
        _laserCannonState = ELaserCannonState.NotStart;
    }

    protected void LaserCannonRollBackFail()
    {
        ShowOnBadDamaged();
        LaserCannonRollBack();
        _laserCannonState = ELaserCannonState.NotStart;
    }

    protected void CheckLaserCannonOnHit()
    {
        if(_laserCannonState != ELaserCannonState.Preparing)
        {
            return;
        }
        // Start HP 8000 and current 7350 give 650, at least 600, so the cannon rolls back and
        // shows bad damage.
        int reduce = _laserCannonStartHP - _hpCurrent;
        if(reduce >= LaserCannonFailHPReduce)
        {
            LaserCannonRollBackFail();
        }
    }

    public void FocusAttack()
    {
        if(_laserCannonState != ELaserCannonState.Preparing)
        {
            return;
        }
        // Leaving Preparing stops the timed attack and the HP abort, so the attack comes only from
        // the Invoke below.
        _laserCannonState = ELaserCannonState.FocusAttack;
        _currentLaserCannonPG.RT.State = Rotater.EState.Idle;
        LaserProtectOnHitPEGO.SetActive(true);

        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkLaserProtect");

        Invoke("DoLaserCannonAttack", 1.6f);
    }

    public void OnLaserCannonProtectDamaged(int damage)
    {
        // Damage keeps adding up until the next prepare resets it: hits of 50, 50 and 30 reach 130
        // against 120. Later calls reach FocusAttack, but it returns because the state is no
        // longer Preparing.
        _protectDamaged = _protectDamaged + damage;
        if(_protectDamaged >= ProtectCanDamage)
        {
            FocusAttack();
        }
    } 

    public void HideProtectOnHitPEGO()
    {
        LaserProtectOnHitPEGO.SetActive(false);
    }

    public void DoActionAfterLaserCannon()
    {
        DelayToRunNextAction();
    }

    /*
     * LaserBoySummon
     */

    public void ActionLaserBoySummon()
    {
        ActState = EActState.LaserBoysSummon;

        _shieldDamaged = 0;

        GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkSummon");

        // Spawner and length follow the state: 20 seconds in State1 and 30 in State2 and State3 by
        // default. The chosen spawner is copied as a child, and its start time is recorded for
        // CheckSummonEndInUpdate.
        EnemySpawnerStyle02 sumS = SummonS1;
        _currentSummonTime = LaserBoySummonDurationS1;
        if (StateStyle == EStateStyle.State2)
        {
            sumS = SummonS2;
            _currentSummonTime = LaserBoySummonDurationS2;
        }
        else if (StateStyle == EStateStyle.State3)
        {
            sumS = SummonS3;
            _currentSummonTime = LaserBoySummonDurationS3;
        }
        GameObject summonGo = GameObject.Instantiate(sumS.gameObject, transform);
        _currentSummon = summonGo.GetComponent<EnemySpawnerStyle02>();
        _currentSummon.gameObject.SetActive(true);
        _summonStartTime = Time.time;

        // idx 0–1 adds a missile volley, 2–3 timed drills, 4–5 timed cannons, and higher values
        // angry spawns. None starts a follow-up action, since the summon's end starts the next
        // one.
        int idx = RandomUtil.RandomIdx(7);
        if(idx <= 1)
        {
            if(StateStyle == EStateStyle.State1)
            {
                // 8 missiles two seconds apart begin after 2 seconds. needNextAction false means
                // no DoAfterMissiles.
                LaunchMissilesSeq(8, 2, 0, 2, false);
            }
            else if(StateStyle == EStateStyle.State2)
            {
                LaunchMissilesSeq(10, 1.5f, 0, 4, false);
            }
            else if(StateStyle == EStateStyle.State3)
            {
                LaunchMissilesSeq(13, 1f, 0, 4, false);
            }
        }
        else if(idx > 1 && idx <= 3)
        {
            if (StateStyle == EStateStyle.State1)
            {
                _needActionAfterDrill = false;
                Invoke("ActionDrill", LaserBoySummonDurationS1 / 2);
            }
            else if (StateStyle == EStateStyle.State2)
            {
                _needActionAfterDrill = false;
                // With 30 seconds, drills start at 10 and 20 seconds.
                Invoke("ActionDrill", (LaserBoySummonDurationS2 / 3));
                Invoke("ActionDrill", (LaserBoySummonDurationS2 * 2 / 3));
            }
            else if (StateStyle == EStateStyle.State3)
            {
                _needActionAfterDrill = false;
                Invoke("ActionDrill", LaserBoySummonDurationS3 / 3);
                Invoke("ActionDrill", (LaserBoySummonDurationS3 * 2 / 3));
            }
        }
        else if(idx > 3 && idx <= 5)
        {
            if (StateStyle == EStateStyle.State1)
            {
                _needNextActionAfterLaserCannon = false;
                Invoke("ActionLaserCannon", LaserBoySummonDurationS1 / 2);
            }
            else if (StateStyle == EStateStyle.State2)
            {
                _needNextActionAfterLaserCannon = false;
                Invoke("ActionLaserCannon", (LaserBoySummonDurationS2 / 3));
                Invoke("ActionLaserCannon", (LaserBoySummonDurationS2 * 2 / 3));
            }
            else if (StateStyle == EStateStyle.State3)
            {
                _needNextActionAfterLaserCannon = false;
                Invoke("ActionLaserCannon", LaserBoySummonDurationS3 / 3);
                Invoke("ActionLaserCannon", (LaserBoySummonDurationS3 * 2 / 3));
            }
        }
        else
        {
            if (StateStyle == EStateStyle.State1)
            {
                _needNextActionAfterLaserCannon = false;
                Invoke("SummonAngery", LaserBoySummonDurationS1 / 3);
                Invoke("SummonAngery", (LaserBoySummonDurationS1 * 2 / 3));
            }
            else if (StateStyle == EStateStyle.State2)
            {
                _needNextActionAfterLaserCannon = false;
                Invoke("SummonAngery", (LaserBoySummonDurationS2 / 4));
                Invoke("SummonAngery", (LaserBoySummonDurationS2 * 2 / 4));
                Invoke("SummonAngery", (LaserBoySummonDurationS2 * 3 / 4));
            }
            else if (StateStyle == EStateStyle.State3)
            {
                _needNextActionAfterLaserCannon = false;
                // With 30 seconds, angry spawners appear at 6, 12, 18 and 24 seconds.
                Invoke("SummonAngery", (LaserBoySummonDurationS3 / 5));
                Invoke("SummonAngery", (LaserBoySummonDurationS3 * 2 / 5));
                Invoke("SummonAngery", (LaserBoySummonDurationS3 * 3 / 5));
                Invoke("SummonAngery", (LaserBoySummonDurationS3 * 4 / 5));
            }
        }
    }

    public void SummonAngery()
    {
        // Each call adds another copy of AngrySpawner as a child of the boss.
        GameObject summonGo = GameObject.Instantiate(AngrySpawner.gameObject, transform);
        summonGo.SetActive(true);
    }

    public void ShieldOnHit(int damage)
    {
        // With 600, hits of 400 and 250 reach 650, and the total goes back to 0.
        _shieldDamaged = _shieldDamaged + damage;
        if(_shieldDamaged >= ShieldBadDamageHP)
        {
            _shieldDamaged = 0;
        }
    }

    public void CheckSummonEndInUpdate()
    {
        if(_currentSummon != null)
        {
            // Keeps the spawn circles aligned with the rotater: a z of 30 gives offset 75.
            // localEulerAngles.z lies in 0 to 360.
            AngrySpawner.SpawnCircleOffset = (int)RT.transform.localEulerAngles.z + 45;
            _currentSummon.SpawnCircleOffset = (int)RT.transform.localEulerAngles.z + 45;
        }

        // Ends the summon once its duration passes: started at 40 with 30 seconds, it ends on the
        // first frame at or after 70.
        if(_currentSummon != null && _summonStartTime + _currentSummonTime <= Time.time)
        {
            GameObject.Destroy(_currentSummon.gameObject);
            _currentSummon = null;
            ShieldBody.gameObject.SetActive(false);
            // Turns on HeadUp's Rigidbody2D simulation and Collider2D, and hides the shield body
            // as the summon ends.
            HeadUp.GetComponent<Rigidbody2D>().simulated = true;
            HeadUp.GetComponent<Collider2D>().enabled = true;
            DoActionAfterLaserBoySummon();
        }
    }

    public void DoActionAfterLaserBoySummon()
    {
        DelayToRunNextAction();
    }

    public void ActionStateChange()
    {

    }

    protected void CheckPlayerHPInUpdate()
    {
        // -1 means not recorded yet, so tracking starts from max HP.
        if(_lastRecPlayerHP == -1)
        {
            _lastRecPlayerHP = GamePlayCtrl.Instance.Player.MaxHP;
        }
        // Any change plays one sound, a heal included. Checks run in this order, so with MaxHP 5,
        // HP 3 plays HitTwo, 2 HitThree, 1 LastHP, 0 Dead and 4 Normal. With MaxHP 3, HP 1 matches
        // MaxHP - 2 first and plays HitTwo.
        if(GamePlayCtrl.Instance.Player.CurrentHP != _lastRecPlayerHP)
        {
            if(GamePlayCtrl.Instance.Player.CurrentHP == GamePlayCtrl.Instance.Player.MaxHP - 2)
            {
                GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkPlayerHitTwo");
            }
            else if(GamePlayCtrl.Instance.Player.CurrentHP == 1)
            {
                GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkPlayerHitLastHP");
            }
            else if(GamePlayCtrl.Instance.Player.CurrentHP == GamePlayCtrl.Instance.Player.MaxHP - 3)
            {
                GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkPlayerHitThree");
            }
            else if (GamePlayCtrl.Instance.Player.CurrentHP == 0)
            {
                GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkPlayerHitDead");
            }
            else
            {
                GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("BossPunkPlayerHitNormal");
            }
            _lastRecPlayerHP = GamePlayCtrl.Instance.Player.CurrentHP;
        }
    }
}
