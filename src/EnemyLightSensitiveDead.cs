/*
 * Light-reacting enemy that disappears instead of rampaging. Entering a LightDetectArea while in
 * the dark slows it and shows a caution tip. Once LightShockTime has passed, GoRampage schedules
 * Escape 1.1 to 1.5 s later, which marks the enemy dead, plays a smoke particle at its position
 * and destroys it. Leaving the light restores normal movement after 0.05 s unless trigger-stay has
 * marked it lit again. OnDead cancels all pending invokes and adds endless-mode score.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyLightSensitiveDead : Enemy
{
    public EMoveState MoveState = EMoveState.InTheDark;

    public float LightShockTime = 2;//开始看到光的移动时间

    public float LightShockSpeedTimes = 0.2f;//开始看到光的移动速度

    public float RampageSpeedTimes = 5;//冲冲冲的速度

    private float _startRampageTime;

    private bool _stillInLight;

    /// <summary>
    /// Empty, like HidePowerUp, so calls to either have no effect.
    /// </summary>
    public void ShowPowerUp()
    {
    }

    public void HidePowerUp()
    {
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
                // The delay gives trigger-stay a chance to set _stillInLight again before the
                // resume runs.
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
        MoveState = EMoveState.InTheDark;
        if (BodyMovement!= null)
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
        
        if (MoveState == EMoveState.InTheDark)
        {
            MoveState = EMoveState.SeeTheLight;
            // Example: light at Time.time 3 with defaults means 0.2× speed until 5, when Escape
            // gets scheduled.
            _startRampageTime = Time.time + LightShockTime;
            if (BodyMovement != null)
            {
                BodyMovement.SetMoveSpeedMulti(LightShockSpeedTimes);
            }

            // Shows the tip keyed "YeChui", then passes the same key to SetCautionNeverShow.
            UICanvas.Instance.CautionsCtrl.CheckAndShowTip("YeChui", 0.3f);
            UICautionsCtrl.SetCautionNeverShow("YeChui");
        }
    }

    public void GoRampage()
    {
        // Escape is delayed by a random 1.1 to 1.5 s rather than running at the deadline itself.
        Invoke("Escape", UnityEngine.Random.Range(1.1f, 1.5f));
    }

    protected void Escape()
    {
        if (!HasDead())
        {
            State = EState.Dead;

            // The smoke comes from a pool looked up by its full name; if none is returned, the
            // enemy is still destroyed.
            SimpleParticleItem boom = GamePlayCtrl.Instance.PlayObjMgr.GetParticleByFullName("ParticleEnemyThingPools.StoneSmoke", GamePlayCtrl.Instance.GamePlay.transform);
            if (boom != null)
            {
                boom.transform.position = transform.position;
                boom.PlayParticle();
            }
            DestroyMe();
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
        HidePowerUp();
        // Called with no name, this stops both a pending ResumeInTheDark and any scheduled Escape.
        CancelInvoke();

        if(GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
        {
            // Endless mode only: 50 points go to both the level bonus and the runtime score.
            GamePlayCtrl.Instance.EndlessLevelMode.BonusScoreThisLevel += 50;
            GamePlayCtrl.Instance.EndlessLevelMode.ScoreGotInRuntime += 50;
        }
    }

    public enum EMoveState
    {
        InTheDark,
        SeeTheLight,//看到光
        LightBoom,
    }

}
