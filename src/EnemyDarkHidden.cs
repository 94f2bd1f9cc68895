/*
 * Drives an enemy that reacts to light-detection areas. Entering light moves it from InTheDark to
 * ShockByLight and shows the shocked marker. Once LightShockTime has passed, Update calls GoHide,
 * which spins the wrapper Rotater away from the light sector's shoot point and plays "Fast" on the
 * other child animators. Leaving the light schedules ResumeInTheDark; a later resume idles the
 * rotater and plays "Normal". A force hit blocks hiding until ResumeMovement, and death cancels
 * pending invokes and freezes the rotater and the animators.
 */
using UnityEngine;

public class EnemyDarkHidden : Enemy
{
    public enum EMoveState
    {
        InTheDark, ShockByLight, Escape
    }

    public float LightShockTime = 0.5f;
    public float StopRotateDelayMin = 0.2f;
    public float StopRotateDelayMax = 0.8f;
    public float RotateSpeed = 10.0f;
    public EMoveState MoveState;
    public GameObject ShockedDisp;
    public Rotater WrapRotater;

    private float _startHidingTime;
    /// <summary>
    /// Each stay callback sets this flag and exit clears it. ResumeInTheDark reads it so that a
    /// resume is dropped while a light area still overlaps.
    /// </summary>
    private bool _stillInLight = false;
    /// <summary>
    /// True from a force bullet hit until ResumeMovement. While it is set, GoHide returns early, so
    /// Update keeps retrying GoHide every frame and the enemy hides as soon as the force ends.
    /// </summary>
    private bool _isInForce;

    protected override void OnTriggerEnter2DDoOther(Collider2D collision)
    {
        if (HasDead() == false)
        {
            LightDetectArea ld = collision.GetComponent<LightDetectArea>();
            if (ld != null)
            {
                // Only an enemy that is InTheDark becomes shocked, so entering light while in
                // ShockByLight or Escape does not restart the shock timer.
                CheckAndRunInLightState();
            }
        }
    }

    protected override void OnTriggerStay2DDoOther(Collider2D collision)
    {
        if (HasDead() == false)
        {
            LightDetectArea ld = collision.GetComponent<LightDetectArea>();
            if (ld != null)
            {
                _stillInLight = true;
            }
        }
    }

    protected void OnTriggerExit2D(Collider2D collision)
    {
        if (HasDead() == false)
        {
            LightDetectArea ld = collision.GetComponent<LightDetectArea>();
            if (ld != null)
            {
                _stillInLight = false;
                // The 0.05 s delay gives a still-overlapping area time to set _stillInLight again
                // before the resume runs, so the resume is skipped.
                Invoke("ResumeInTheDark", 0.05f);
            }
        }
    }

    public void ResumeInTheDark()
    {
        if (_stillInLight == true)
        {
            return;
        }
        // This switches back to InTheDark even from Escape, which lets the next light entry start
        // a new shock.
        MoveState = EMoveState.InTheDark;
        ShockedDisp.SetActive(false);
        // With the defaults, the rotation keeps running for a random 0.2 to 0.8 s after darkness
        // returns.
        float delay = Random.Range(StopRotateDelayMin, StopRotateDelayMax);
        Invoke("StopRotateHiding", delay);
    }

    public void StopRotateHiding()
    {
        WrapRotater.State = Rotater.EState.Idle;
        WrapRotater.Speed = 0.0f;
        Simple2DAnimator[] ans = GetComponentsInChildren<Simple2DAnimator>();
        for (int i = 0; i < ans.Length; ++i)
        {
            // The enemy's own SAnimator is skipped, so only the other child animators change
            // animation.
            if (ans[i] == SAnimator)
            {
                continue;
            }
            ans[i].PlayAnimByName("Normal");
        }
    }

    public void CheckAndRunInLightState()
    {
        if (MoveState == EMoveState.InTheDark)
        {
            MoveState = EMoveState.ShockByLight;
            // For example, a shock at Time.time 10.0 with the default 0.5 makes Update call GoHide
            // from 10.5 on.
            _startHidingTime = Time.time + LightShockTime;
            ShockedDisp.SetActive(true);
        }
    }

    public void GoHide()
    {
        if (HasDead() == false)
        {
            if (_isInForce == true)
            {
                return;
            }
            ShockedDisp.SetActive(false);
            MoveState = EMoveState.Escape;
            Simple2DAnimator[] ans = GetComponentsInChildren<Simple2DAnimator>();
            for (int i = 0; i < ans.Length; ++i)
            {
                if (ans[i] == SAnimator)
                {
                    continue;
                }
                ans[i].PlayAnimByName("Fast");
            }
            int sign = 1;
            // The sign comes from which side the shoot point is on. With the point at x 2 and the
            // enemy at x 5, 2 - 5 is negative, so sign is -1 and Speed becomes -10 with the
            // default RotateSpeed.
            if (MonoSingleton<GamePlayCtrl>.Instance.LightSector.ShootAtPoint.transform.position.x - transform.position.x < 0.0f)
            {
                sign = -1;
            }
            WrapRotater.State = Rotater.EState.Running;
            WrapRotater.Speed = RotateSpeed * sign;
        }
    }

    protected override void Update()
    {
        base.Update();
        // GoHide sets Escape, so this fires once per shock unless the force flag made GoHide
        // return early.
        if (MoveState == EMoveState.ShockByLight
            && Time.time >= _startHidingTime)
        {
            GoHide();
        }
    }

    protected override void OnBulletForceHitDo(Bullet bullet)
    {
        base.OnBulletForceHitDo(bullet);
        _isInForce = true;
    }

    public override void ResumeMovement()
    {
        base.ResumeMovement();
        _isInForce = false;
    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);
        // This drops any pending ResumeInTheDark or StopRotateHiding, so those calls cannot change
        // state after death.
        CancelInvoke();
        ShockedDisp.SetActive(false);
        WrapRotater.State = Rotater.EState.Idle;
        WrapRotater.Speed = 0.0f;
        Simple2DAnimator[] ans = GetComponentsInChildren<Simple2DAnimator>();
        for (int i = 0; i < ans.Length; ++i)
        {
            if (ans[i] == SAnimator)
            {
                continue;
            }
            ans[i].StopAnim();
        }
    }
}
