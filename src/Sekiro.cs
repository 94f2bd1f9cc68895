/*
 * Boss enemy that moves around a pivot: _wrap's Z rotation gives its angle and its own local Y
 * gives its distance from the pivot. AutoDoNextAction picks the next attack from that distance.
 * Each attack ends by chaining into another: a jump series, a dart series, Wood (vanish and
 * reappear), or back to AutoDoNextAction, often through Invoke. The chain is interrupted when the
 * attack is Wood and enough damage is taken during near attack or dash. With a 70% chance rolled
 * in Start it also fakes death once, then returns in LifeState State2 with faster fast jumps.
 */
using DG.Tweening;

using System;
using UnityEngine;


/// <summary>
/// The action methods share ActState and the sub-state fields, and each one overwrites what the
/// previous action set.
/// </summary>
public class Sekiro : Enemy
{
    // ----------------------------------------------------------------------------
    // public enum
    public enum EActState
    {
        Idle,
        Jump,
        Wood,
        Dart,
        Paper,
        NearAttack,
        Dash,
        FakeDeath,
        Rebirth
    }

    public enum EDashState
    {
        ActAnim,
        Running,
    }

    public enum ELifeState
    {
        State1,
        State2,
    }

    public enum ENearAttackState
    {
        Ready,
        DoAttack,
    }

    public enum EPaperState
    {
        ActAnim,
        Running,
        End
    }
    // ----------------------------------------------------------------------------
    // public field
    // state
    public EActState ActState;
    /// <summary>
    /// Starts as State1 and becomes State2 only in DoActRebirth; DealAfterJumpEnd reads it to pick
    /// the fast-jump duration and angle range.
    /// </summary>
    public ELifeState LifeState;
    // object
    public EnemyWrapBase DartTpl;
    public Transform DartStartPos;
    public GameObject NearAttackBullet;
    public GameObject DashEnemyBullet;
    public EnemyWrapBase PaperManTpl;
    public Transform PaperStartPos;
    public GameObject PaperShootEff;
    // ----------------------------------------------------------------------------
    // private field
    // setting
    private bool _shouldFakeDeath = false;
    public int NearAttackShutdownHP = 400; // 近身攻击收到多少伤害会关闭攻击
    public float NearAttackHoldDuration = 2f; // 近身攻击的准备动作耗时
    /// <summary>
    /// Upper bound for the dash speed multiplier, which OtherInUpdate raises by DashMultiDelta each
    /// frame while dashing.
    /// </summary>
    public float MaxDashMovMulti = 50f;
    public float DashMultiDelta = 0.8f;
    public int DashShutdownHP = 300; // 冲刺关闭的伤害值
    /// <summary>
    /// Seconds the paper phase keeps spawning paper men after RunPaperAttack, checked against
    /// Time.time in OtherInUpdate.
    /// </summary>
    public float PaperDuration = 5f;
    private int _fastJumpLeftCnt; // 快速跳的剩余次数
    private int _dartJumpLeftCnt; // 飞镖跳的剩余次数
    /// <summary>
    /// Idle pause stored by DoActJump and read in OnJumpLandAnimEnd before the next step of the
    /// jump or dart chain.
    /// </summary>
    private float _actionDelayOnLand;
    // state
    private ENearAttackState NearAttackState;
    private EDashState DashState;
    /// <summary>
    /// Fraction compared with GetLoseHPPercent; Start re-rolls it into 0.5 to 0.7 when fake death
    /// is enabled.
    /// </summary>
    private float _loseHPPercentToFakeDeath = 0.7f;
    // tmp
    private int _nearAttackOnHoldHP = 999999; // 进入近身攻击状态时,记录角色的hp
    private int _dashOnHoldHP; // 进入冲刺状态时,记录角色的hp
    private EPaperState PaperState; // 召唤纸人的逻辑
    /// <summary>
    /// Time.time of the next paper-man spawn; DoActPaper sets it to 0 so the first spawn happens on
    /// the first Running frame.
    /// </summary>
    private float _nextSpawnAt;
    /// <summary>
    /// Time.time at which the paper phase ends.
    /// </summary>
    private float _paperEndAt;
    // ----------------------------------------------------------------------------
    // public
    public void ComeAtSomeWhereY()
    {
        // The range 2.1 to 5.35 covers all four distance bands in AutoDoNextAction, so any opening
        // or post-Wood attack is possible.
        this.transform.localPosition = new Vector3(0f, UnityEngine.Random.Range(2.1f, 5.35f), 0f);
    }

    // ----------------------------------------------------------------------------
    // main
    protected override void Start()
    {
        base.Start();

        DoActIdle();
        // Schedules the first action after a 1.2 s idle; later actions chain from each attack's
        // end rather than from a timer here.
        Invoke("AutoDoNextAction", 1.2f);

        ComeAtSomeWhereY();

        if (RandomUtil.RandomIdx(100) < 70) // 70%的概率会假死
        {
            _shouldFakeDeath = true;

            // The threshold is re-rolled only when fake death is enabled; otherwise the flag stays
            // false and the 0.7 default is never used.
            _loseHPPercentToFakeDeath = UnityEngine.Random.Range(0.5f, 0.7f);
        }
    }

    protected override void OnHitNotDieDo(Bullet bullet)
    {
        if (this.ActState == EActState.NearAttack)
        {
            // 根据受到伤害判断是否停止近身攻击
            int dHp = _nearAttackOnHoldHP - _hpCurrent;
            // Only the wind-up can be broken; once NearAttackDoEnd switches to DoAttack, damage no
            // longer cancels the strike.
            if ((NearAttackState == ENearAttackState.Ready)
                && (dHp >= NearAttackShutdownHP))
            {
                // Cancels the pending NearAttackDoEnd (or RunInDash for a dash) so it cannot fire
                // after the boss has switched to Wood.
                CancelInvoke();
                DoActWood();
            }
        }
        else if (this.ActState == EActState.Dash)
        {
            // 根据受到伤害判断是否停止冲刺
            int dHp = _dashOnHoldHP - _hpCurrent;
            // The dash has no Ready gate, so damage reaching DashShutdownHP breaks it during both
            // the wind-up and the run.
            if (dHp >= DashShutdownHP)
            {
                CancelInvoke();
                DoActWood();
            }
        }

        // 隐藏技能
        if ((ActState != EActState.Wood)
            && _shouldFakeDeath
            && (GetLoseHPPercent() >= _loseHPPercentToFakeDeath))
        {
            // This runs after the checks above, so a hit that just triggered Wood cannot also
            // start fake death. DoActFakeDeath clears _shouldFakeDeath, so it happens at most
            // once.
            DoActFakeDeath();
        }
    }

    protected override void OtherInUpdate()
    {
        if (this.ActState == EActState.Dash)
        {
            if (DashState == EDashState.Running)
            {
                // The multiplier climbs by DashMultiDelta each frame, so the speed-up depends on
                // frame rate; from 0 it takes about 63 frames to pass 50.
                float curVal = this.BodyMovement.GetMoveSpeedMulti();
                if (curVal < MaxDashMovMulti)
                {
                    this.BodyMovement.SetMoveSpeedMulti(curVal + DashMultiDelta);
                }
            }
        }
        else if (ActState == EActState.Paper)
        {
            if (PaperState == EPaperState.Running)
            {
                // The end check comes before the spawn check, so no paper man spawns on the frame
                // the phase ends.
                if (_paperEndAt <= Time.time)
                {
                    EndPaper();
                }
                else if (_nextSpawnAt <= Time.time)
                {
                    // With 0.3 to 0.5 s gaps over a 5 s phase, about 11 to 17 paper men spawn.
                    _nextSpawnAt = Time.time + UnityEngine.Random.Range(0.3f, 0.5f);
                    SpawnPaperMan();
                }
            }
        }
    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);

        // Drops any queued Invoke such as NearAttackDoEnd or ShowSelfAfterWood so no action
        // resumes after death.
        CancelInvoke();
    }

    public void AutoDoNextAction()
    {
        // Distance bands: 4.5 and up dashes, 3.6 to 4.5 mostly summons paper, 3.1 to 3.6 jumps,
        // and below 3.1 uses the near attack.
        float curPosY = this.transform.localPosition.y;
        if (curPosY >= 4.5f)
        {
            DoActDash();
        }
        else if (curPosY >= 3.6f)
        {
            // In this band, under Flare illumination with the flashlight not running, both
            // branches end in DoActPaper, so paper is certain.
            if (RandomUtil.RandomIdx(100) < 70)
            {
                DoActPaper();
            }
            else
            {
                if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination
                    == EndlessLevelModeCtrl.EIllumination.Flare)
                {
                    if (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.FlashLight.State == Skill.EState.Running)
                    {
                        this.RunDartAndJump();
                    }
                    else
                    {
                        DoActPaper();
                    }
                }
                else
                {
                    this.RunDartAndJump();
                }
            }
        }
        else if (curPosY >= 3.1f)
        {
            // Under Flare illumination, the dart series runs only while the flashlight is lit;
            // otherwise the boss fast-jumps without darts.
            if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination
                    == EndlessLevelModeCtrl.EIllumination.Flare)
            {
                if (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.FlashLight.State == Skill.EState.Running)
                {
                    this.RunDartAndJump();
                }
                else
                {
                    this.RunFastJump();
                }
            }
            else
            {
                this.RunDartAndJump();
            }
        }
        else
        {
            DoActNearAttack();
        }
    }

    public void RunFastJump()
    {
        // The integer Random.Range excludes the upper bound, so this yields 2 or 3 jumps.
        _fastJumpLeftCnt = UnityEngine.Random.Range(2, 4);
        // DealAfterJumpEnd consumes the counter, so calling it here starts the first jump at once.
        DealAfterJumpEnd();
    }

    public void RunDartAndJump()
    {
        // The integer Random.Range excludes the upper bound, so this yields 3 darts; under Flare
        // illumination it is overridden to 2.
        _dartJumpLeftCnt = UnityEngine.Random.Range(3, 4);
        if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination
            == EndlessLevelModeCtrl.EIllumination.Flare)
        {
            _dartJumpLeftCnt = 2;
        }
        DealAfterJumpEnd();
    }

    #region Idle
    // idle --------------------------------------------------------------
    public void DoActIdle()
    {
        ActState = EActState.Idle;

        SAnimator.PlayAnimByName("Idle");

        // Zeroing the multiplier resets any speed built up by a dash.
        BodyMovement.SetMoveSpeedMulti(0f);
        BodyMovement.StopMove();
    }
    #endregion Idle

    #region jump
    // jump --------------------------------------------------------------
    public void DoActJump(float duration, float jumpAngle, float jumpYLoc, float actionDelayOnLand = 0f)
    {
        ActState = EActState.Jump;

        // Stored for OnJumpLandAnimEnd; a value of 0 chains the next step straight after landing.
        _actionDelayOnLand = actionDelayOnLand;

        SAnimator.PlayAnimByName("JumpStart");

        // A coin flip sets whether the jump sweeps clockwise or counter-clockwise around the
        // pivot.
        float side = 1;
        if (RandomUtil.RandomBool())
        {
            side = -1;
        }

        // The rotation tween drives the timing: its OnComplete plays JumpEnd, and the land
        // handling continues from there.
        _wrap.transform.DORotate(
            new Vector3(0f, 0f, (_wrap.transform.eulerAngles.z + side * jumpAngle)),
            duration,
            RotateMode.Fast)
            .OnComplete(JumpOnLand);
        // Callers in this class pass at least 2.1, so the distance tween always runs alongside the
        // rotation.
        if (jumpYLoc > 1f)
        {
            transform.DOLocalMoveY(jumpYLoc, duration);
        }
    }

    protected void JumpOnLand()
    {
        SAnimator.PlayAnimByName("JumpEnd");
    }

    /// <summary>
    /// With a delay the boss idles first and DealAfterJumpEnd runs by Invoke; without one it runs
    /// immediately.
    /// </summary>
    public void OnJumpLandAnimEnd()
    {
        if (_actionDelayOnLand > 0f)
        {
            DoActIdle();

            Invoke("DealAfterJumpEnd", _actionDelayOnLand);
        }
        else
        {
            DealAfterJumpEnd();
        }
    }

    /// <summary>
    /// Steps through the jump chain: remaining fast jumps come first, then darts, and when both
    /// counters are 0 control returns to AutoDoNextAction.
    /// </summary>
    protected void DealAfterJumpEnd()
    {
        if (_fastJumpLeftCnt > 0)
        {
            --_fastJumpLeftCnt;
            // State2, reached after rebirth, jumps in 0.35 s over 60 to 110 degrees instead of
            // 0.45 s over 50 to 100.
            if (LifeState == ELifeState.State1)
            {
                float degree = UnityEngine.Random.Range(50f, 100f);
                float locY = UnityEngine.Random.Range(2.1f, 5.35f);
                DoActJump(0.45f, degree, locY, 0.4f);
            }
            else if (LifeState == ELifeState.State2)
            {
                float degree = UnityEngine.Random.Range(60f, 110f);
                float locY = UnityEngine.Random.Range(2.1f, 5.35f);
                DoActJump(0.35f, degree, locY, 0.4f);
            }
        }
        else if (_dartJumpLeftCnt > 0)
        {
            --_dartJumpLeftCnt;
            DoActDart();
        }
        else
        {
            AutoDoNextAction();
        }
    }
    #endregion jump

    #region Dart
    // dart --------------------------------------------------------------
    public void DoActDart()
    {
        // Only starts the Dart animation; the dart spawn and the follow-up jump are in ThrowDart
        // and EndDart.
        ActState = EActState.Dart;

        SAnimator.PlayAnimByName("Dart");
    }

    public void ThrowDart()
    {
        // The dart is a separate enemy instance parented under the shared enemy parent, not a
        // child of the boss.
        GameObject dObj = GameObject.Instantiate(DartTpl.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform);
        dObj.name = DartTpl.name;

        dObj.gameObject.SetActive(true);

        EnemyWrapBase dWrap = dObj.GetComponent<EnemyWrapBase>();
        if (dWrap != null)
        {
            dWrap.TheEnemy.gameObject.SetActive(true);

            // Each spawned enemy gets the next global index, which also serves as its sprite
            // sorting order.
            dWrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            if (dWrap.TheEnemy.SR != null)
            {
                dWrap.TheEnemy.SR.sortingOrder = dWrap.TheEnemy.Idx;
            }

            // Copying the wrap rotation and using the boss distance plus the DartStartPos offset
            // puts the dart at the boss's angle.
            dWrap.transform.localRotation = _wrap.transform.localRotation;
            dWrap.TheEnemy.transform.localPosition = new Vector3(
                0f,
                transform.localPosition.y + DartStartPos.localPosition.y,
                transform.localPosition.z
                );
        }

        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("SekiroDart");
    }

    public void EndDart()
    {
        float degree = UnityEngine.Random.Range(30f, 90f);
        float locY = UnityEngine.Random.Range(3f, 5.35f);
        float delay = 0.2f;
        // The jump after the last dart lands lower and waits longer before the next action.
        if (_dartJumpLeftCnt == 0)
        {
            locY = UnityEngine.Random.Range(2.3f, 5.35f);
            delay = 1.5f;
        }
        DoActJump(0.6f, degree, locY, delay);
    }

    #endregion Dart

    #region NearAttack
    // NearAttack --------------------------------------------------------------
    public void DoActNearAttack()
    {
        // Sets the state and stores the HP used as the damage baseline in OnHitNotDieDo.
        ActState = EActState.NearAttack;

        NearAttackState = ENearAttackState.Ready;
        _nearAttackOnHoldHP = _hpCurrent;

        SAnimator.PlayAnimByName("NearAttackStart");

        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("SekiroNearAttackStart");

        // fx
        GameObject fxGo = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetFXGOByName("FXEnemyThingsPools", "SekiroWei", MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
        if (fxGo != null)
        {
            fxGo.transform.position = this.transform.position;
            fxGo.SetActive(true);
        }

        // After NearAttackHoldDuration seconds the strike fires unless CancelInvoke in
        // OnHitNotDieDo or DoActFakeDeath removes this call.
        Invoke("NearAttackDoEnd", NearAttackHoldDuration);
    }

    public void NearAttackDoEnd()
    {
        // From here on, damage can no longer interrupt the attack.
        NearAttackState = ENearAttackState.DoAttack;

        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("SekiroNearAttackDoing");

        SAnimator.PlayAnimByName("NearAttackDoEnd");

        // 创建子弹
        NearAttackBullet.SetActive(true);
    }

    public void StopNearAttackBullet()
    {
        NearAttackBullet.SetActive(false);
    }

    public void NearAttackAnimEnd()
    {
        // Turns the hit object off before choosing a 50/50 follow-up of fast jumps or Wood.
        StopNearAttackBullet();

        if (RandomUtil.RandomIdx(100) < 50)
        {
            RunFastJump();
        }
        else
        {
            DoActWood();
        }
    }

    #endregion NearAttack

    #region Wood
    // wood --------------------------------------------------------------
    public void DoActWood()
    {
        // Fake death takes priority; without this return, a Wood started from a pending callback
        // could show the boss and schedule new actions while it is meant to lie dead.
        if (ActState == EActState.FakeDeath)    // 假死状态不接受替身打断
        {
            return;
        }

        ActState = EActState.Wood;

        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("SekiroWood");

        MonoSingleton<GamePlayCtrl>.Instance.FXCtrlObj.PlayParticleByFullName("ParticleEnemyThingPools.SekiroWoodSmoke", transform.position);

        // Hides the boss for 0.5 s; ShowSelfAfterWood brings it back at a new angle and distance.
        gameObject.SetActive(false);

        Invoke("ShowSelfAfterWood", 0.5f);

        // Stops the dash movement, whose multiplier could otherwise still be high when the boss
        // reappears.
        this.BodyMovement.SetMoveSpeedMulti(0f);
        this.BodyMovement.StopMove();

        // 可能会释放5个替身,要第一时间停止干扰弹的产生
        DashEnemyBullet.SetActive(false);
    }

    /// <summary>
    /// Adds 70 to 180 degrees to the wrap and rolls a new distance, so the boss reappears elsewhere
    /// before its next action 0.5 s later.
    /// </summary>
    private void ShowSelfAfterWood()
    {
        _wrap.transform.Rotate(new Vector3(0, 0, UnityEngine.Random.Range(70f, 180f)));
        ComeAtSomeWhereY();

        this.gameObject.SetActive(true);

        MonoSingleton<GamePlayCtrl>.Instance.FXCtrlObj.PlayParticleByFullName("ParticleEnemyThingPools.SekiroSmoke", transform.position);

        Invoke("DoSomeActAfterWood", 0.5f);
    }

    private void DoSomeActAfterWood()
    {
        AutoDoNextAction();
    }
    #endregion Wood

    #region Dash
    // dash --------------------------------------------------------------
    public void DoActDash()
    {
        ActState = EActState.Dash;
        DashState = EDashState.ActAnim;
        // Baseline HP for the DashShutdownHP check in OnHitNotDieDo.
        _dashOnHoldHP = _hpCurrent;

        SAnimator.PlayAnimByName("DashStart");

        // fx
        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("SekiroDashStart");
        GameObject fxGo = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetFXGOByName("FXEnemyThingsPools", "SekiroWei", MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
        if (fxGo != null)
        {
            fxGo.transform.position = this.transform.position;
            fxGo.SetActive(true);
        }

        // Movement starts at once, but the multiplier only begins to climb when RunInDash sets
        // DashState to Running 0.7 s later.
        BodyMovement.StartMove();

        Invoke("RunInDash", 0.7f);

        DashEnemyBullet.SetActive(true);
    }

    public void RunInDash()
    {
        SAnimator.PlayAnimByName("DashAttacking");
        DashState = EDashState.Running;

        DashEnemyBullet.SetActive(true);
    }
    #endregion Dash

    #region Paper
    // paper --------------------------------------------------------------
    public void DoActPaper()
    {
        ActState = EActState.Paper;
        // The paper phase stays in ActAnim with no spawning until RunPaperAttack switches it to
        // Running.
        PaperState = EPaperState.ActAnim;
        _nextSpawnAt = 0f;

        SAnimator.PlayAnimByName("PaperStart");
    }

    public void RunPaperAttack()
    {
        PaperState = EPaperState.Running;
        // Fixes the end time; OtherInUpdate calls EndPaper when Time.time reaches it.
        _paperEndAt = Time.time + PaperDuration;

        SAnimator.PlayAnimByName("PaperAttacking");
        PaperShootEff.SetActive(true);

        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("SekiroPaper");
    }

    /// <summary>
    /// Uses the same placement as ThrowDart, with the PaperStartPos offset.
    /// </summary>
    private void SpawnPaperMan()
    {
        GameObject dObj = GameObject.Instantiate(PaperManTpl.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform);
        dObj.name = PaperManTpl.name;

        dObj.gameObject.SetActive(true);

        EnemyWrapBase dWrap = dObj.GetComponent<EnemyWrapBase>();
        if (dWrap != null)
        {
            dWrap.TheEnemy.gameObject.SetActive(true);

            dWrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            if (dWrap.TheEnemy.SR != null)
            {
                dWrap.TheEnemy.SR.sortingOrder = dWrap.TheEnemy.Idx;
            }

            dWrap.transform.localRotation = _wrap.transform.localRotation;
            dWrap.TheEnemy.transform.localPosition = new Vector3(
                0f,
                transform.localPosition.y + PaperStartPos.localPosition.y,
                transform.localPosition.z
                );
        }
    }

    public void EndPaper()
    {
        // Leaving Running stops OtherInUpdate from spawning or calling EndPaper again.
        PaperState = EPaperState.End;

        SAnimator.PlayAnimByName("PaperEnd");
        PaperShootEff.SetActive(false);

        // Leaves 2 s for the PaperEnd animation before choosing the next action.
        Invoke("DealAfterPaper", 2f);
    }

    /// <summary>
    /// A 50/50 choice between a fast-jump series and Wood.
    /// </summary>
    public void DealAfterPaper()
    {
        if (RandomUtil.RandomIdx(100) < 50)
        {
            RunFastJump();
        }
        else
        {
            DoActWood();
        }
    }
    #endregion Paper

    #region FakeDeath
    // FakeDeath --------------------------------------------------------------
    public void DoActFakeDeath()
    {
        ActState = EActState.FakeDeath;
        // Cleared here so the check in OnHitNotDieDo can never trigger a second fake death.
        _shouldFakeDeath = false;

        SAnimator.PlayAnimByName("FakeDeath");

        // sound
        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitToDie", true);

        // blood fx
        SimpleAnimFX bloodFX = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetBloodFXByName(
            "BloodStyle01",
            MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
        if (bloodFX != null)
        {
            bloodFX.transform.position = this.transform.position;
        }

        // Drops any queued action and a jump still in the air, whose landing would act again, so
        // only the Rebirth below stays pending.
        CancelInvoke();
        _wrap.transform.DOKill();
        transform.DOKill();

        // Greys the sprite and disables the collider so the boss looks dead and cannot be hit
        // until rebirth.
        this.SR.material.color = new Color(0.25f, 0.25f, 0.25f);

        // collider
        if (_collider != null)
        {
            _collider.enabled = false;
        }

        this.BodyMovement.SetMoveSpeedMulti(0f);
        this.BodyMovement.StopMove();
        
        // effect
        PaperShootEff.SetActive(false);
        NearAttackBullet.SetActive(false);
        DashEnemyBullet.SetActive(false);

        // The only Invoke left after the CancelInvoke above.
        Invoke("DoActRebirth", 3f);
    }

    public void DoActRebirth()
    {
        ActState = EActState.Rebirth;
        // From now on fast jumps use the quicker State2 values.
        LifeState = ELifeState.State2;

        SAnimator.PlayAnimByName("Idle");

        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("SekiroFS");

        // fx
        GameObject fxGo = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetFXGOByName("FXEnemyThingsPools", "SekiroFs", MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
        if (fxGo != null)
        {
            fxGo.transform.position = this.transform.position;
            fxGo.SetActive(true);
        }

        // Clears anything queued during the fake death so only DoAfterRebirth stays pending.
        CancelInvoke();

        // Restores the colour and collider changed by DoActFakeDeath.
        this.SR.material.color = new Color(1, 1, 1);
        if (_collider != null)
        {
            _collider.enabled = true;
        }

        Invoke("DoAfterRebirth", 1.5f);
    }

    public void DoAfterRebirth()
    {
        // After rebirth the boss always resumes with a fast-jump series.
        RunFastJump();
    }
    #endregion FakeDeath
}
