/*
 * Contains two components. EnemyMoth fades its sprite to a random light colour every 0.3 s and
 * spins through a Rotater whose speed grows the lower it sits. The spin direction flips at random
 * intervals until death. TempMoveCtrl halts an enemy's body movement and turns its wrap by a fixed
 * step every 0.02 s until a random total angle is reached, then resumes movement. StartTempMove
 * must be called to find the wrap and start the stepping.
 */
using DG.Tweening;
using UnityEngine;


public class EnemyMoth : Enemy
{
    public Rotater Rt;
    public float RotateChangeMinSec = 0.3f;
    public float RotateChangeMaxSec = 3;

    /// <summary>
    /// Rotation speed grows by this fraction for each unit the moth sits below local y 6.
    /// </summary>
    public float RotateAdditionTimesUnity = 0.2f;//Unity的坐标加积值（多一层的倍数)

    private float _nextDirChangeTime;
    /// <summary>
    /// Spin sign, 1 or -1.
    /// </summary>
    private int _dir = 1;
    /// <summary>
    /// Update derives Rt.Speed from this captured value rather than the current one, so the scaling
    /// does not compound from frame to frame.
    /// </summary>
    private float _initRtSpeed;

    protected override void Start()
    {
        base.Start();
        InvokeRepeating("ChangeColor", 0, 0.3f);

        _initRtSpeed = Rt.Speed;

        _nextDirChangeTime = Time.time + Random.Range(RotateChangeMinSec, RotateChangeMaxSec);
        // Integer Random.Range(0, 2) returns 0 or 1, so each starting direction has even odds.
        if (Random.Range(0, 2) == 0)
        {
            _dir = -1;
        }
    }


    protected override void Update()
    {
        base.Update();

        // A negative time, set by OnDead, turns off further direction changes.
        if (_nextDirChangeTime >= 0)
        {
            if (Time.time >= _nextDirChangeTime)
            {
                _nextDirChangeTime = Time.time + Random.Range(RotateChangeMinSec, RotateChangeMaxSec);
                ChangeRotateDirection();
            }
        }
        // Example: base speed 100 and factor 0.2 at y = 1 give 100 × (1 + 0.2 × 5) = 200, signed
        // by _dir; above y 6 the factor drops below 1.
        Rt.Speed = _initRtSpeed * (1 + (RotateAdditionTimesUnity * (6.0f - transform.localPosition.y))) * _dir;
    }

    public void ChangeColor()
    {
        // Keeping each channel between 0.4 and 1 means the tint never goes dark; the 0.2 s fade
        // ends before the next 0.3 s call.
        Color color = new Color(Random.Range(0.4f, 1f), Random.Range(0.4f, 1f), Random.Range(0.4f, 1f), 1f);
        SR.DOColor(color, 0.2f);
    }

    public void ChangeRotateDirection()
    {
        _dir = -_dir;
    }

    public override void OnDead(Bullet bullet)
    {
        base.OnDead(bullet);
        CancelInvoke();
        // ChangeColor is already stopped by CancelInvoke; this stops the direction flips in
        // Update.
        _nextDirChangeTime = -1;
    }
}


public class TempMoveCtrl : MonoBehaviour
{
    public float SpeedRotate = 1;

    public EnemyWrapBase Wrap;

    public float RotateDistanceMax = 90;

    public float RotateDistanceMin = 10;

    public bool RandomRotateDirection = true;

    /// <summary>
    /// Total degrees to turn, picked between RotateDistanceMin and RotateDistanceMax on each start.
    /// </summary>
    public float FinalRotateVal;

    public float FinalLocalYVal;

    /// <summary>
    /// Signed step in degrees applied on each tick.
    /// </summary>
    protected float _deltaRotate;

    /// <summary>
    /// Signed running total of applied steps, compared against FinalRotateVal.
    /// </summary>
    protected float _deltaRunSum;


    public EState State = EState.Idle;


    public void Awake()
    {
    }

    public void StartTempMove()
    {
        // The wrap is looked for on this object and then on its parents; without one an error is
        // logged and nothing starts.
        if (Wrap == null)
        {
            Wrap = GetComponent<EnemyWrapBase>();
        }
        if (Wrap == null)
        {
            Wrap = GetComponentInParent<EnemyWrapBase>();
        }
        if (Wrap == null)
        {
            Debug.LogError("can not find wrap to temp move");
            return;
        }
        _deltaRotate = SpeedRotate;
        var dir = 1;
        if (RandomRotateDirection)
        {
            // Index 0 reverses the step and so the turn direction.
            int op = RandomUtil.RandomIdx(1, true);
            if (op == 0)
            {
                _deltaRotate = -SpeedRotate;//转向
                dir = -1;
            }
        }
        FinalRotateVal = Random.Range(RotateDistanceMin, RotateDistanceMax);
        State = EState.Moving;
        if (Wrap.TheEnemy.BodyMovement != null)
        {
            Wrap.TheEnemy.BodyMovement.StopMove();
        }

        // The first step runs immediately, then one every 0.02 s.
        this.InvokeRepeating("DoTempMove", 0, 0.02F);
    }

    public void DoTempMove()
    {
        if (State != EState.Moving)
        {
            return;
        }
        var stopRotate = false;
        var stopY = false;
        //计算累积发现，累积角度是  _deltaRunSum--->rotate.z -(_deltaRunSum)
        //所以_deltaRunSum>target 和 <target在条件不一样时
        if (_deltaRotate >= 0)
        {
            if (_deltaRunSum >= FinalRotateVal)
            {
                stopRotate = true;
            }
        }
        else
        {
            if (-_deltaRunSum >= FinalRotateVal)
            {
                stopRotate = true;
            }
        }

        if (!stopRotate)
        {
            Wrap.transform.localRotation = Quaternion.Euler(0, 0, Wrap.transform.localRotation.eulerAngles.z + _deltaRotate);
        }
        
        // The total still grows on the stopping tick, after the rotation has already been skipped.
        _deltaRunSum = _deltaRunSum + _deltaRotate;//统计量
        // Always true here, so the rotation check alone decides when the move ends.
        stopY = true;

        // Body movement is stopped again on every tick while turning.
        if (Wrap.TheEnemy.BodyMovement != null)
        {
            Wrap.TheEnemy.BodyMovement.StopMove();
        }

        if (stopRotate && stopY)
        {
            State = EState.Idle;
            // With no method name, this stops all repeating invokes on this component.
            CancelInvoke();
            Wrap.TheEnemy.ResumeMovement();
        }
    }



    public enum EState
    {
        Idle = 0,
        Moving
    }
}
