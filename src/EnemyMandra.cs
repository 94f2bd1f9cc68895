/*
 * An enemy that reacts to light. Entering a LightDetectArea while InTheDark slows it to
 * LightShockSpeedTimes and starts a LightShockTime timer; once Update sees the timer expire,
 * Escape is scheduled 2 to 3 seconds later and removes the enemy with a smoke effect, adding 50
 * points in endless mode. Leaving the light clears _stillInLight and checks again 0.05 s later; if
 * no stay event has set it in the meantime, normal speed and the Move animation return.
 */
using UnityEngine;

public class EnemyMandra : Enemy
{
    float _startRampageTime;
    public EMoveState MoveState;
    /// <summary>
    /// Set by every trigger-stay with a light area and cleared on exit. ResumeInTheDark reads it,
    /// so a stay event arriving within the exit delay cancels the return to the dark.
    /// </summary>
    bool _stillInLight;
    public float LightShockTime = 2.0f;
    public float LightShockSpeedTimes = 0.2f;
    public float RampageSpeedTimes = 5.0f;

    protected override void OnTriggerEnter2DDoOther(Collider2D collision)
    {
        if (!HasDead())
        {
            LightDetectArea lightDetect = collision.GetComponent<LightDetectArea>();
            if (lightDetect != null)
            {
                CheckAndRunInLightState();
            }
        }
    }

    protected override void OnTriggerStay2DDoOther(Collider2D collision)
    {
        if (!HasDead())
        {
            LightDetectArea lightDetect = collision.GetComponent<LightDetectArea>();
            if (lightDetect != null)
            {
                _stillInLight = true;
            }
        }
    }

    protected void OnTriggerExit2D(Collider2D collision)
    {
        if (!HasDead())
        {
            LightDetectArea lightDetect = collision.GetComponent<LightDetectArea>();
            if (lightDetect != null)
            {
                _stillInLight = false;
                // The delay lets OnTriggerStay2D run again first. Invoke finds the method by its
                // name string, so renaming ResumeInTheDark breaks this call without a compile
                // error.
                Invoke("ResumeInTheDark", 0.05f);
            }
        }
    }

    public void ResumeInTheDark()
    {
        if (_stillInLight)
        {
            return;
        }
        MoveState = EMoveState.InTheDark;
        if (BodyMovement != null)
        {
            BodyMovement.SetMoveSpeedMulti(1f);
        }
        if (SAnimator != null)
        {
            SAnimator.PlayAnimByName("Move");
        }
    }

    public void CheckAndRunInLightState()
    {
        // Only the InTheDark state starts a shock, so re-entering light while in SeeTheLight does
        // not push _startRampageTime later.
        if(MoveState == EMoveState.InTheDark)
        {
            MoveState = EMoveState.SeeTheLight;
            _startRampageTime = Time.time + LightShockTime;

            if (BodyMovement != null)
            {
                BodyMovement.SetMoveSpeedMulti(LightShockSpeedTimes);
            }
        }
    }

    public void GoRampage()
    {
        Invoke("Escape", Random.Range(2.0f, 3.0f));
    }

    protected void Escape()
    {
        if (!HasDead())
        {
            State = EState.Dead;

            SimpleParticleItem particleItem = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName("ParticleEnemyThingPools.StoneSmoke", MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
            if (particleItem != null)
            {
                particleItem.transform.position = transform.position;
                particleItem.PlayParticle();
            }
            if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode
                == GameDef.EGamePlayMode.Endless)
            {
                // Endless mode only: 50 points go to both the level's bonus score and the runtime
                // score total.
                MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.BonusScoreThisLevel += 50;
                MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.ScoreGotInRuntime += 50;
                SimpleParticleItem scoreParticle = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(
                    "ParticleEnemyThingPools.RankScore", MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
                if (scoreParticle != null)
                {
                    scoreParticle.transform.position = transform.position;
                    scoreParticle.PlayParticle();
                }
            }

            DestroyMe();
        }
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        if(MoveState == EMoveState.SeeTheLight)
        {
            // Once the shock time has passed, every frame spent in SeeTheLight calls GoRampage.
            if(Time.time >= _startRampageTime)
            {
                GoRampage();
            }
        }

    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);
        // Cancels every pending ResumeInTheDark and Escape invoke on this component, so neither
        // runs after death.
        CancelInvoke();

        // Player.OnHit is called with this enemy and true only when a bullet is given.
        if(bullet != null)
        {
            MonoSingleton<GamePlayCtrl>.Instance.Player.OnHit(this, true);
        }
    }

    protected override void OnHitNotDieDo(Bullet bullet)
    {
        // A hit that does not kill shows the curse effect on the gameplay panel.
        MonoSingleton<UICanvas>.Instance.PanelGamePlay.OnCurseEffect.DispOnCurse();
    }

    public enum EMoveState
    {
        /// <summary>
        /// 处于暗中时
        /// </summary>
        InTheDark,
        /// <summary>
        /// 刚见光时
        /// </summary>
        SeeTheLight,
        /// <summary>
        /// 光爆炸中！
        /// </summary>
        LightBoom,
    }
}
