/*
 * Light-reacting enemy that fires a laser instead of speeding up. Entering light while in the dark
 * slows it, plays a startled animation and shows a power-up particle. After LightShockTime it
 * activates the Laser animator with its "Boom" animation. OnLaserShootEnd puts it back in
 * SeeTheLight and calls ResumeInTheDark, which only restores normal speed and hides the effects if
 * the enemy is no longer lit. Leaving the light schedules the same resume after 0.05 s.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyLightSensitiveEX : Enemy
{
    /// <summary>
    /// Animator for the laser, turned on by GoRampage and hidden by HidePowerUp.
    /// </summary>
    public Simple2DAnimator Laser;

    public EMoveState MoveState = EMoveState.InTheDark;

    public ParticleSystem PowerUpDisp;//增益粒子特效

    public float LightShockTime = 2;//开始看到光的移动时间

    public float LightShockSpeedTimes = 0.2f;//开始看到光的移动速度

    private float _startRampageTime;

    private bool _stillInLight;

    public void ShowPowerUp()
    {
        PowerUpDisp.gameObject.SetActive(true);
        PowerUpDisp.Stop();
        PowerUpDisp.Play();
    }

    public void HidePowerUp()
    {
        PowerUpDisp.gameObject.SetActive(false);
        PowerUpDisp.Stop();
        // HidePowerUp also hides the laser, so resuming or dying mid-shot cuts it off.
        Laser.gameObject.SetActive(false);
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
                // The delay lets trigger-stay mark the enemy lit again before the resume check
                // runs.
                Invoke("ResumeInTheDark", 0.05f);
            }
        }
    }

    public void ResumeInTheDark()
    {
        if(_stillInLight)
        {
            return;
        }

        // Resets only from SeeTheLight; while the laser fires in Rampage, leaving the light
        // changes nothing until OnLaserShootEnd.
        if(MoveState == EMoveState.SeeTheLight)
        {
            MoveState = EMoveState.InTheDark;
            if (BodyMovement != null)
            {
                BodyMovement.SetMoveSpeedMulti(1);
            }
            if (SAnimator != null)
            {
                SAnimator.PlayAnimByName("Move");
            }
            HidePowerUp();
        }

    }

    public void CheckAndRunInLightState()
    {
        
        if (MoveState == EMoveState.InTheDark)
        {
            MoveState = EMoveState.SeeTheLight;
            // Example: light at Time.time 4 with defaults gives 0.2× speed until 6, when the laser
            // fires.
            _startRampageTime = Time.time + LightShockTime;
            if(SAnimator!=null)
            {
                SAnimator.PlayAnimByName("InTheLight");
            }
            if (BodyMovement != null)
            {
                BodyMovement.SetMoveSpeedMulti(LightShockSpeedTimes);
            }
            ShowPowerUp();
        }

        
    }

    public void GoRampage()
    {
        if (!HasDead())
        {
            MoveState = EMoveState.Rampage;
            Laser.gameObject.SetActive(true);
            Laser.PlayAnimByName("Boom");
        }
    }

    public void OnLaserShootEnd()
    {
        // If still lit, ResumeInTheDark returns early and leaves SeeTheLight with a deadline
        // already past, so the next Update fires the laser again.
        MoveState = EMoveState.SeeTheLight;
        ResumeInTheDark();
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
        HidePowerUp();
    }

    public enum EMoveState
    {
        InTheDark,
        SeeTheLight,//看到光
        Rampage,//暴走
    }

}
