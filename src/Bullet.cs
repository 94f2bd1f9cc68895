/*
 * Runs a pooled projectile that moves through a Movement component and returns to the pool when it
 * dies or leaves the play box. Damage it deals comes from GetAtt, which scales Att by game mode,
 * character and critical state. Hits it takes go through OnBeHit, which wears down Att in
 * penetrate mode and runtime HP otherwise. Each reuse needs ReuseReset to restore HP, collider,
 * movement and the critical roll, and to reschedule the timed collider and death callbacks.
 */
using UnityEngine;

public class Bullet : MonoBehaviour , IPoolItem
{
    public enum EBulletCategory
    {
        Bullet,
        Electric,
        Flame,
        Plasma,
    }

    /// <summary>
    /// Reassigned from IdxMgr by callers such as the defense ball cycle, and in Update when
    /// NeedRefreshIdx is set.
    /// </summary>
    public int Idx;

    public BulletForce BForce;
    public Simple2DAnimator SAnimator;
    public ParticleSystem PS;

    protected Collider2D _collider;
    protected Movement _movement;
    protected PoolItemTag _tag;

    public EBulletCategory BulletCategory;
    public int HPMax = 1;
    public float Speed = 100f;
    public int Att = 1;
    public bool CanDamage = true;

    /// <summary>
    /// In penetrate mode, hits lower Att instead of HP, and the bullet dies once Att falls to
    /// PenetrateMinAtt or below.
    /// </summary>
    public bool UsePenetrateMode;
    public int PenetrateMinAtt;

    public string HitSoundEffectName;

    public bool NeedRefreshIdx;
    public float RefreshIdxInterval = 0.2f;
    protected float _nextRefreshTime;

    public bool UseDelayStartCollider;
    /// <summary>
    /// With UseDelayStartCollider, ReuseReset keeps the collider off for DelayStartColliderDuration
    /// and then on for ColliderStayDuration. With the defaults it is live from 0.2 to 0.3 seconds
    /// after the reset.
    /// </summary>
    public float DelayStartColliderDuration = 0.2f;
    public float ColliderStayDuration = 0.1f;

    public bool CanCritical;
    public bool IsCritical;

    public bool CanPenetrateArmor;

    public bool DelayToDie;
    public float DelayToDieDuratin;

    public string OnHitParticalEffect = string.Empty;

    /// <summary>
    /// Hit points for the current use, refilled from HPMax in Start and in each ReuseReset.
    /// </summary>
    protected int _runtimeHP = 1;

    protected virtual void Awake()
    {
        if (this._collider == null)
        {
            this._collider = this.GetComponent<Collider2D>();
        }

        if (this._movement == null)
        {
            this._movement = this.GetComponent<Movement>();
        }

        if (this.BForce == null)
        {
            this.BForce = this.GetComponent<BulletForce>();
        }

        if (this.SAnimator == null)
        {
            this.SAnimator = this.GetComponent<Simple2DAnimator>();
        }

        if (this._tag == null)
        {
            _tag = this.GetComponent<PoolItemTag>();
        }

        _nextRefreshTime = Time.time + this.RefreshIdxInterval;
    }

    protected virtual void Start()
    {
        _runtimeHP = this.HPMax;
    }

    protected virtual void OnEnable()
    {
        if (PS != null)
        {
            // Stopping and clearing first, then playing 0.1 seconds later through DelayPlayPS,
            // restarts the effect with no leftover particles.
            this.PS.Stop(true);
            this.PS.Clear(true);
            Invoke("DelayPlayPS", 0.1f);
        }
    }

    protected void DelayPlayPS()
    {
        if (PS != null)
        {
            this.PS.Play(true);
        }
    }

    protected virtual void Update()
    {
        if (this._collider != null && this._collider.enabled == true)
        {
            //離開Light半徑外的不用去偵測碰撞
            if (transform.position.magnitude > GamePlayCtrl.Instance.LightSector.TheLight.LightRadius)
            {
                // Distance is measured from the world origin against the light radius. The
                // collider is not turned back on here, only by ResumeCollider or ReuseReset.
                this._collider.enabled = false;
            }
        }

        // Outside x in [-13, 13] or y in [-7, 7], the bullet goes straight back to the pool
        // through the play object manager, without going through OnDead.
        if (transform.position.x > 13 || transform.position.x < -13 || transform.position.y > 7 || transform.position.y < -7)
        {
            GamePlayCtrl.Instance.PlayObjMgr.RecycleBullet(this.gameObject);
        }

        //子彈生命週期內要更改Idx
        if (NeedRefreshIdx == true && _nextRefreshTime <= Time.time)
        {
            // The next refresh is timed from now, so a late frame pushes later refreshes back
            // rather than catching up.
            _nextRefreshTime = Time.time + RefreshIdxInterval;
            Idx = IdxMgr.GetNextBulletIdx();

            if (this.CanCritical == true)
            {
                IsCritical = GamePlayCtrl.Instance.Player.IsThisBulletCritical();
            }
        }
    }

    public void SetVeloctiy(Vector2 direction, float speed)
    {
        if (_movement != null)
        {
            _movement.Direction = direction;
            _movement.VelocityValue = speed;
        }
    }

    public void SetSpeed(float speed)
    {
        if (_movement != null)
        {
            _movement.VelocityValue = speed;
        }
    }

    /// <summary>
    /// Multiplies Att by 1.4 for the Barbarrian character in Arcade or Endless, adds another 50% in
    /// Endless with PowerUp, then doubles it on a critical, truncating to int at each step. For
    /// example, Att 10 in Endless as Barbarrian with PowerUp and a critical becomes 14, then 21,
    /// then 42.
    /// </summary>
    public virtual int GetAtt()
    {
        int att = this.Att;

        if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade)
        {
            if (GamePlayCtrl.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Barbarrian)
            {
                att = (int)(1.4f * att);
            }
        }
        else if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
        {
            if (GamePlayCtrl.Instance.EndlessLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Barbarrian)
            {
                att = (int)(1.4f * att);
            }

            if (GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.PowerUp == true)
            {
                att += (int)(0.5f * att);
            }
        }

        if (IsCritical == true)
        {
            att *= 2;
        }

        return att;
    }

    /// <summary>
    /// In penetrate mode only attDecrese counts. Att 10 with PenetrateMinAtt 3, hit with attDecrese
    /// 7, drops to 3 and dies; an attDecrese of 0 or less calls neither handler. Otherwise damage
    /// comes off runtime HP and the bullet dies at 0 or below.
    /// </summary>
    public virtual void OnBeHit(GameObject hitThing, int damage = 1, int attDecrese = 0)
    {
        if (this.UsePenetrateMode)
        {
            if (attDecrese > 0)
            {
                this.Att -= attDecrese;
                if (this.Att < 0)
                {
                    this.Att = 0;
                }

                //消滅
                if (this.Att <= this.PenetrateMinAtt || this.Att <= 0)
                {
                    OnDead();
                }
                else
                {
                    OnBeHitNotDead();
                }
            }
        }
        else
        {
            this._runtimeHP -= damage;

            if (this._runtimeHP <= 0)
            {
                OnDead();
            }
            else
            {
                OnBeHitNotDead();
            }
        }
    }

    public virtual void OnBeHitNotDead()
    {
        //受到攻擊卻沒死亡時，預留給子彈可以用不同的效果，像是閃爍等
    }

    /// <summary>
    /// Halts movement, disables the collider and clears particles before recycling. It recycles
    /// through the PoolItemTag when there is one and through the play object manager otherwise.
    /// </summary>
    public virtual void OnDead()
    {
        if (this._movement != null)
        {
            this._movement.VelocityValue = 0;
            this._movement.Runable = false;
        }

        if (this._collider != null)
        {
            this._collider.enabled = false;
        }

        if (this.PS != null)
        {
            this.PS.Clear(true);
            this.PS.Stop(true);
        }

        if (_tag != null)
        {
            _tag.RecycleMe();
        }
        else
        {
            GamePlayCtrl.Instance.PlayObjMgr.RecycleBullet(this.gameObject);
        }
    }

    public virtual void StopCollider()
    {
        if (this._collider != null)
        {
            this._collider.enabled = false;
        }
    }

    public virtual void ResumeCollider()
    {
        if (this._collider != null)
        {
            this._collider.enabled = true;
        }
    }

    public bool HasDead()
    {
        return this._runtimeHP <= 0;
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
    }

    /// <summary>
    /// The collider is turned on first; with a delayed start it is switched off again further down
    /// and turned back on by the scheduled ResumeCollider.
    /// </summary>
    public virtual void ReuseReset()
    {
        this._runtimeHP = this.HPMax;

        if (this._collider != null)
        {
            this._collider.enabled = true;
        }

        if (this._movement != null)
        {
            this._movement.Runable = true;
        }

        if (this.SAnimator != null)
        {
            this.SAnimator.PlayAnimByName("Lauch");
        }

        if (this.CanCritical == true)
        {
            IsCritical = GamePlayCtrl.Instance.Player.IsThisBulletCritical();
        }

        // Timers left from an earlier use, recycled before they fired, must not reach this one.
        CancelInvoke("ResumeCollider");
        CancelInvoke("StopCollider");
        CancelInvoke("OnDead");

        if (this.UseDelayStartCollider == true)
        {
            StopCollider();
            // Both timers are found by method name, which is why they are cancelled by name above.
            Invoke("ResumeCollider", DelayStartColliderDuration);
            Invoke("StopCollider", DelayStartColliderDuration + ColliderStayDuration);
        }

        if (this.DelayToDie == true)
        {
            Invoke("OnDead", DelayToDieDuratin);
        }

        if (PS != null)
        {
            this.PS.Stop(true);
            this.PS.Clear(true);
        }
    }
}
