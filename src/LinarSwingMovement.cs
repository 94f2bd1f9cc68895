/*
 * Runs a Movement and adds an endless side-to-side sway tween. The speed multiplier is ignored and
 * always reads 1.
 */
using UnityEngine;
using DG.Tweening;

public class LinarSwingMovement : MonoBehaviour, IBodyMovement, IDifferentiation
{
    public Movement Mov;
    protected Sequence TweenSeq;

    void Awake()
    {
        if(Mov == null)
        {
            Mov = GetComponent<Movement>();
        }
    }

    public void SetMoveSpeedMulti(float multi)
    {
    }
	public float GetMoveSpeedMulti()
    {
		return 1;
    }
    public void StartMove()
    {
        if(Mov != null)
        {
            Mov.Runable = true;
        }

        // Both legs of the sway use the same random time, drawn once per StartMove, so one full
        // swing lasts between 0.5 and 1.5 s.
        float time = Random.Range(0.25f, 0.75f);
        // Sways between local x of 1 and -1 forever; StopMove only pauses it, and a new StartMove
        // kills it and builds another sequence.
        if(TweenSeq != null)
        {
            TweenSeq.Kill();
        }
        // The x targets are absolute local positions, so the first leg starts from wherever x is
        // at that moment.
        TweenSeq = DOTween.Sequence()
                           .Append(transform.DOLocalMoveX(1, time))
                           .Append(transform.DOLocalMoveX(-1, time))
                           .SetLoops(-1);
    }
    public void StopMove()
    {
        if(Mov != null)
        {
            Mov.Runable = false;
        }
        if(TweenSeq != null)
        {
            TweenSeq.Pause();
        }
    }

    public void SetDiffParam(float param) { }
    public float GetDiffParam(){ return 1;}
    public void MakeDifference()
    {
   	}
}
