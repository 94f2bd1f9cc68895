/*
 * Flashlight skill that opens a circular mask and a 2D dynamic light, holds them at full size,
 * then closes them. RunSkillEffect resets both to a small size and enters ScaleBigger. Update
 * grows them frame by frame, switches to LightStay and schedules LightToNone, then shrinks them in
 * ScaleNone and reports the finish. In endless Flare mode StartFlareMode repeats the skill, the
 * light stays longer, and bonus objects are released.
 */
using DynamicLight2D;


using UnityEngine;

public class SkillFlashLight : Skill
{
    /// <summary>
    /// Update advances Idle, ScaleBigger, LightStay, ScaleNone, Idle in that order; LightStay ends
    /// through the Invoke of LightToNone.
    /// </summary>
    public enum EFLState
    {
        Idle, // not in use
        ScaleBigger, // 光圈扩大中
        LightStay, // 持续
        ScaleNone // 消失中
    }

    // ------------------------------------------------------
    // public field
    public SpriteMask CircleMask;
    public DynamicLight DDLight;
    /// <summary>
    /// Set elsewhere to request one light rebuild, which Update performs on the next unpaused
    /// frame.
    /// </summary>
    public bool NeedToRebuild;
    // ------------------------------------------------------
    // private field
    private Color _initColor;
    /// <summary>
    /// Light colour and UV scale captured in Awake and reapplied each time the light reaches full
    /// size.
    /// </summary>
    private Vector2 _initUvScale;
    // 使用清场的时候会扩大并发射子弹: CircleMask/FlashLight1 CircleMask/FlashLight2
    public float LightRadius = 5.3f;
    /// <summary>
    /// Seconds the light stays at full size, unless GetLightStayDuraion substitutes 3 s in endless
    /// Flare mode.
    /// </summary>
    public float LightStayDuration = 1f;
    // ------------------------------------------------------
    // public method
    // ------------------------------------------------------
    #region "main"
    public float GetLightStayDuraion()
    {
        // Endless mode with Flare illumination overrides the configured duration with 3 s.
        if ((MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
            && (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination == EndlessLevelModeCtrl.EIllumination.Flare))
        {
            return 3f;
        }

        return LightStayDuration;
    }
    #endregion 

    #region skill related
    public SilentBullet TheBullet;
    public EFLState FLState;
    #endregion

    // ========================================================================
    #region event handle
    // ----------------------------------- GameStart ---------
    protected void Awake()
    {
        // Both visuals start hidden until RunSkillEffect activates them.
        if (CircleMask != null)
        {
            CircleMask.gameObject.SetActive(false);
        }

        if (DDLight != null)
        {
            DDLight.gameObject.SetActive(false);
            _initColor = DDLight.LightColor;
            _initUvScale = DDLight.uv_Scale;
        }
    }

    // ----------------------------------- SkillRunning detail ---------
    public override void RunSkillEffect()
    {
        // Mask scale and light radius begin at 0.1 so Update can grow them.
        CircleMask.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        CircleMask.gameObject.SetActive(true);

        DDLight.LightRadius = 0.1f;
        // Removes any Fire component left from the previous cast; Update adds a new one once the
        // light is full size.
        Fire tmpFire = DDLight.gameObject.GetComponent<Fire>();
        if (tmpFire != null)
        {
            GameObject.Destroy(tmpFire);
        }
        DDLight.gameObject.SetActive(true);

        FLState = EFLState.ScaleBigger;

        // sound
        MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillFlashLight");

        // bullet
        if (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.FlareShockLv1.IsUsing())
        {
            // With the FlareShockLv1 ability, the bullet is active for only 0.1 s, long enough to
            // hit what is currently in range.
            TheBullet.gameObject.SetActive(true);
            TheBullet.ReuseReset();
            Invoke("StopBullet", 0.1f);
        }

        if ((MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
            && (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination == EndlessLevelModeCtrl.EIllumination.Flare))
        {
            // In endless Flare mode each flash also asks the level to check for and release its
            // bonus snake and mandra.
            MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.CheckAndReleaseBonusSnake();
            MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.CheckAndReleaseMandra();
        }
    }

    public void LightToNone()
    {
        FLState = EFLState.ScaleNone;
    }

    public void StopBullet()
    {
        TheBullet.gameObject.SetActive(false);
    }

    public void Update()
    {
        if (FLState == EFLState.ScaleBigger)
        {
            // The mask gains 0.1 scale and the light gains a tenth of LightRadius each frame, so
            // about nine frames take the mask from 0.1 to 1.
            this.CircleMask.transform.localScale += new Vector3(0.1f, 0.1f, 0);
            this.DDLight.LightRadius += this.LightRadius / 10f;
            this.DDLight.Rebuild();
            if (this.CircleMask.transform.localScale.x >= 1f)
            {
                // Snaps to exact final values, because frame steps can end just short (0.1 plus 9
                // times 0.53 gives a radius of 4.87, not 5.3).
                this.CircleMask.transform.localScale = new Vector3(1f, 1f, 1f);
                this.DDLight.LightRadius = this.LightRadius;
                this.FLState = EFLState.LightStay;
                this.DDLight.transform.localPosition = new Vector3(0f, 0f, this.DDLight.transform.localPosition.z);
                this.DDLight.LightColor = this._initColor;
                this.DDLight.uv_Scale = this._initUvScale;
                this.DDLight.gameObject.AddComponent<Fire>();
                this.DDLight.Rebuild();
                Invoke("LightToNone", this.GetLightStayDuraion());
            }
        }

        if (FLState == EFLState.ScaleNone)
        {
            // Shrinks at the same per-frame rate until the mask is back at 0.1, then hides both
            // objects and calls OnSkillEffectFinish.
            this.CircleMask.transform.localScale -= new Vector3(0.1f, 0.1f, 0);
            this.DDLight.LightRadius -= this.LightRadius / 10f;
            this.DDLight.Rebuild();
            if (this.CircleMask.transform.localScale.x <= 0.1f)
            {
                this.CircleMask.gameObject.SetActive(false);
                this.DDLight.gameObject.SetActive(false);
                this.FLState = EFLState.Idle;

                this.OnSkillEffectFinish();
            }
        }
        // The check on a non-zero time scale holds a requested rebuild while the game is paused.
        if (this.DDLight != null && this.NeedToRebuild && Time.timeScale > 0f)
        {
            this.NeedToRebuild = false;
            this.DDLight.Rebuild();
            UnityEngine.Debug.Log("rebuild flares!");
        }
    }

    // 清场模式
    public void StartFlareMode()
    {
        // Casts the skill every 6 s, starting 1 s from now, until the Invoke is cancelled.
        InvokeRepeating("RunSkillEffect", 1f, 6);
    }
    #endregion skill related
    // ========================================================================
    // ------------------------------------------------------
}
