/*
 * Moves an enemy body in hops. StartMove tweens a jump along the body's local down direction and
 * can also tilt the wrap. When the jump ends, StandForAWhile switches to Stand and, unless
 * UseStandAnimation is set, schedules StartMove again after StandDuration, which makes a loop.
 * With UseStandAnimation the loop goes on only when StartMove is called from elsewhere. StopMove
 * pauses both tweens and cancels pending invokes. OnStateChange fires on every switch.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class JumpMovement : MonoBehaviour, IBodyMovement, IDifferentiation
{
	/// <summary>
	/// A one-shot tilt for the next jump only. StartMove resets it to None after using it.
	/// </summary>
	public enum ELandscapeJumpDirection
    {
        None,
        Left,
        Right
    }

    public enum EState
    {
        Jump,
        Stand
    }

    /// <summary>
    /// UseRGDMove needs RGDBody, found in Awake when unset. Without it, the tween moves the
    /// transform's local y instead.
    /// </summary>
    public bool UseRandomDistance = false;
    public bool UseRGDMove = true;
    public bool UseStandAnimation = false;

    public float JumpDistance = 0.5f;
    public float JumpDistanceMin = 0.3f;
    public float JumpDistanceMax = 1f;
    public float JumpDuration = 0.5f;
    public float StandDuration = 0.5f;
    public float LandscapeAngle = 30f;

    public ELandscapeJumpDirection NextLandscapeDirection = ELandscapeJumpDirection.None;
    public EState State = EState.Jump;

    public UnityAction OnStateChange;

    public Rigidbody2D RGDBody;
    public EnemyWrapBase TheWrap;
    /// <summary>
    /// Tweens from earlier jumps are paused but never killed. These fields only point to the latest
    /// ones.
    /// </summary>
    public Tweener CurrTargetJumpTweener;
    public Tweener CurrLandscapeJumpTweener;

    public bool HasStopped = true;
    protected float _speedMulti = 1f;

    void Awake()
    {
        if(RGDBody == null)
        {
            RGDBody = GetComponent<Rigidbody2D>();
        }
        if(TheWrap == null)
        {
            TheWrap = GetComponentInParent<EnemyWrapBase>();
        }
    }

    public void SetMoveSpeedMulti(float multi)
    {
        _speedMulti = multi;
    }
    public float GetMoveSpeedMulti()
    {
        return _speedMulti;
    }
    public void StartMove()
    {
        HasStopped = false;
        State = EState.Jump;

		// Pausing the old tweens first stops an earlier jump or tilt from fighting the new one.
		if(CurrTargetJumpTweener != null)
        {
            CurrTargetJumpTweener.Pause();
        }
		if(CurrLandscapeJumpTweener != null)
        {
            CurrLandscapeJumpTweener.Pause();
        }

        float jumpDistance = JumpDistance;
        if(UseRandomDistance)
        {
            // Each jump draws its own distance between JumpDistanceMin and JumpDistanceMax.
            // JumpDistance is ignored in this case.
            jumpDistance = Random.Range(JumpDistanceMin, JumpDistanceMax);
        }

        if(UseRGDMove)
        {
			// TransformPoint uses this object's rotation and scale, so the target is jumpDistance
			// local units "down" in world space. Unrotated at scale 1 with 0.5, it is 0.5 below.
			Vector3 targetPoint = this.transform.TransformPoint(new Vector3(0, -jumpDistance, 0));
			CurrTargetJumpTweener = RGDBody.DOMove(targetPoint, JumpDuration).OnComplete(StandForAWhile);
        } else 
        {
            // This moves in parent space: the new local y is the current y minus jumpDistance.
            CurrTargetJumpTweener = transform.DOLocalMoveY(transform.localPosition.y - jumpDistance, JumpDuration).OnComplete(StandForAWhile);
        }

		if(TheWrap != null)
        {
            if(NextLandscapeDirection == ELandscapeJumpDirection.Left)
            {
                // Left adds LandscapeAngle to the wrap's z angle and Right subtracts it. With 30,
                // a Left hop turns the wrap 30° counter-clockwise over the jump.
                CurrLandscapeJumpTweener = TheWrap.transform.DOLocalRotate(TheWrap.transform.localRotation.eulerAngles + new Vector3(0, 0, LandscapeAngle), JumpDuration);
            } else if(NextLandscapeDirection == ELandscapeJumpDirection.Right)
            {
                CurrLandscapeJumpTweener = TheWrap.transform.DOLocalRotate(TheWrap.transform.localRotation.eulerAngles - new Vector3(0, 0, LandscapeAngle), JumpDuration);
            }
            NextLandscapeDirection = ELandscapeJumpDirection.None;
        }

        if(OnStateChange != null)
        {
            OnStateChange();
        }
    }

    /// <summary>
    /// HasStopped stays false here, so a stand between jumps is not treated as a stop.
    /// </summary>
    public void StandForAWhile()
    {
		HasStopped = false;
        State = EState.Stand;
        if(!UseStandAnimation)
        {
            // Invoke uses the string name. The loop breaks if StartMove is renamed.
            Invoke("StartMove", StandDuration);
        }

        if(OnStateChange != null)
        {
            OnStateChange();
        }
    }
    public void StopMove()
    {
        HasStopped = true;
        State = EState.Stand;
        if(CurrTargetJumpTweener != null)
        {
            CurrTargetJumpTweener.Pause();
        }
		if(CurrLandscapeJumpTweener != null)
        {
            CurrLandscapeJumpTweener.Pause();
        }
        // CancelInvoke with no name cancels every pending Invoke on this component, including a
        // StartMove scheduled by StandForAWhile.
        CancelInvoke();

        if(OnStateChange != null)
        {
            OnStateChange();
        }
    }

    /// <summary>
    /// The differentiation members have no effect for this movement. GetDiffParam always returns 1.
    /// </summary>
    public void SetDiffParam(float param) { }
    public float GetDiffParam() { return 1; }
    public void MakeDifference() { }
}
