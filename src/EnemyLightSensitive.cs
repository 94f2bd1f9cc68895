/*
 * Enemy that reacts to LightDetectArea triggers. Entering light while in the dark slows it and
 * plays a startled animation, and after LightShockTime it rampages at RampageSpeedTimes. Leaving
 * the light schedules ResumeInTheDark 0.05 s later. Trigger-stay marks it lit again, so an exit
 * followed by renewed contact does not reset it. Update polls the rampage deadline, and OnDead
 * cancels the pending resume and hides the particle effect.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyLightSensitive : Enemy
{
    public EMoveState MoveState = EMoveState.InTheDark;

    public ParticleSystem PowerUpDisp;//增益粒子特效

    public float LightShockTime = 2;//开始看到光的移动时间

    public float LightShockSpeedTimes = 0.2f;//开始看到光的移动速度

    public float RampageSpeedTimes = 5;//冲冲冲的速度

    /// <summary>
    /// Absolute Time.time at which SeeTheLight turns into Rampage.
    /// </summary>
    private float _startRampageTime;

    /// <summary>
    /// Set on each trigger-stay with a light area and cleared on exit; ResumeInTheDark returns
    /// early if it is set again within the 0.05 s delay.
    /// </summary>
    private bool _stillInLight;

    public void ShowPowerUp()
    {
        PowerUpDisp.gameObject.SetActive(true);
        // Stopping before playing restarts the particles from the beginning.
        PowerUpDisp.Stop();
        PowerUpDisp.Play();
    }

    public void HidePowerUp()
    {
        PowerUpDisp.gameObject.SetActive(false);
        PowerUpDisp.Stop();
    }


    protected override void OnTriggerEnter2DDoOther(Collider2D collision)
    {
        if (!HasDead())
        {
            LightDetectArea light = collision.GetComponent<LightDetectArea>();
            if (light != null)
            {
                CheckAndRunInLightState();
            }
        }
    }

    protected override void OnTriggerStay2DDoOther(Collider2D collision)
    {
        if (!HasDead())
        {
            LightDetectArea light = collision.GetComponent<LightDetectArea>();
            if (light != null)
            {
                _stillInLight = true;
            }
        }
    }

    protected void OnTriggerExit2D(Collider2D collision)
    {
        if (!HasDead())
        {
            LightDetectArea light = collision.GetComponent<LightDetectArea>();
            if (light != null)
            {
                _stillInLight = false;
                Invoke("ResumeInTheDark", 0.05f);
            }
        }
    }

    /// <summary>
    /// Resets state, speed multiplier to 1 and animation from any state, Rampage included.
    /// </summary>
    public void ResumeInTheDark()
    {
        if(_stillInLight)
        {
            return;
        }
        MoveState = EMoveState.InTheDark;
        if (BodyMovement != null)
        {
            BodyMovement.SetMoveSpeedMulti(1);
        }
        if(SAnimator!=null)
        {
            SAnimator.PlayAnimByName("Move");
        }
        HidePowerUp();
    }

    public void CheckAndRunInLightState()
    {
        // Only an enemy in the dark reacts, so further entries during shock or rampage do not
        // restart the timer.
        if (MoveState == EMoveState.InTheDark)
        {
            MoveState = EMoveState.SeeTheLight;
            // Example: entering at Time.time 5 with defaults gives 0.2× speed until 7, and then
            // the rampage at 5×.
            _startRampageTime = Time.time + LightShockTime;
            if (SAnimator != null)
            {
                SAnimator.PlayAnimByName("InTheLight");
            }
            if (BodyMovement != null)
            {
                BodyMovement.SetMoveSpeedMulti(LightShockSpeedTimes);
            }
        }
    }

    public void GoRampage()
    {
        if (!HasDead())
        {
            MoveState = EMoveState.Rampage;
            if (BodyMovement != null)
            {
                BodyMovement.SetMoveSpeedMulti(RampageSpeedTimes);
            }
        }
    }

    protected override void Update()
    {
        base.Update();

        if (MoveState == EMoveState.SeeTheLight)
        {
            if (Time.time >= _startRampageTime)
            {
                GoRampage();
            }
        }
    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);
        // Drops a resume still pending from a recent exit so it cannot change state after death.
        CancelInvoke("ResumeInTheDark");
        HidePowerUp();
    }

    public enum EMoveState
    {
        InTheDark,
        SeeTheLight,//看到光
        Rampage,//暴走
    }

}
