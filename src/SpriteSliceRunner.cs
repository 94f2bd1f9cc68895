/*
 * Changes a SpriteRenderer's size step by step until each axis reaches a target ratio of its saved
 * starting size. It then puts back that starting size, calls OnRunFinish and returns to Idle. The
 * starting size is saved on the first run only. Steps happen at most once per Update, spaced by
 * FRAME_PER_SEC. StartAtEnable restarts the run on every enable.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpriteSliceRunner : MonoBehaviour
{
    public enum EState
    {
        Idle,
        Running
    }

    /// <summary>
    /// Target as a ratio of the saved size. Above 1 grows, below 1 shrinks, and exactly 1 finishes
    /// that axis at the first step.
    /// </summary>
    public float XScaleTarget = 1;
    public float YScaleTarget = 1;
    /// <summary>
    /// Steps per second, limited by the frame rate. 100 gives 0.01 s between steps, so at 60 fps it
    /// steps every frame. 0 makes the gap infinite, so only the first step runs.
    /// </summary>
    public int FRAME_PER_SEC = 100;
    public SpriteRenderer SR;
    public bool StartAtEnable = false;
    /// <summary>
    /// Size units added per step, not per second. A value of 0 or less marks the axis as done at
    /// once.
    /// </summary>
    public float XChangeSpeed;
    public float YChangeSpeed;
    public EState State = EState.Idle;

    /// <summary>
    /// Called once when both axes finish, after the size has been put back.
    /// </summary>
    public UnityAction OnRunFinish;

    /// <summary>
    /// Starts at 0, so the first step runs on the first Update after a start.
    /// </summary>
    private float _nextRunFrameTime = 0;
    /// <summary>
    /// Saving once keeps the first size as the baseline. A restart in the middle of a run does not
    /// take the changed size as its new start.
    /// </summary>
    private bool _hasSaveInitValue = false;
    private float _sliceXAtInit = 0;
    private float _sliceYAtInit = 0;

    private bool _xfinish = false;
    private bool _yfinish = false;

    protected void Awake()
    {
        if(SR == null)
        {
            SR = GetComponent<SpriteRenderer>();
        }
    }

    protected void SaveInitValue()
    {
        if(SR == null)
        {
            Debug.LogError("no sr error");
            return;
        }

        if(_hasSaveInitValue == false)
        {
            _sliceXAtInit = SR.size.x;
            _sliceYAtInit = SR.size.y;
            _hasSaveInitValue = true;
        }
    }

	protected void Start ()
    {
		if(SR == null)
        {
            Debug.LogError("no sr error");
            return;
        }
        
	}


    /// <summary>
    /// OnEnable runs after Awake, so SR is already looked up when this starts a run.
    /// </summary>
    protected void OnEnable()
    {
        if(StartAtEnable)
        {
            StartSliceChange();
        }
    }
    
    public void StartSliceChange()
    {
        Debug.Log("StartSliceChange");

        if(SR == null)
        {
            Debug.LogError("no sr error");
            return;
        }
        
        SaveInitValue();
        // With both speeds 0 or less, both axes start as done. The next step just puts the size
        // back and reports finish.
        if(XChangeSpeed > 0) 
        {
            _xfinish = false;
        } else
        {
            _xfinish = true;
        }
        if(YChangeSpeed > 0)
        {
            _yfinish = false;
        } else
        {
            _yfinish = true;
        }

        State = EState.Running;
    }

    protected void Update ()
    {
        if(State == EState.Running && _nextRunFrameTime <= Time.time)
        {

            // The next step time is set before the SR check, so a missing renderer logs at most
            // once per interval.
            _nextRunFrameTime = Time.time + 1f / FRAME_PER_SEC;
            
            if(SR == null)
            {
                Debug.LogError("no sr error");
                return;
            }

            if(!_xfinish || !_yfinish)
            {
                if(XChangeSpeed > 0 && !_xfinish)
                {
                    if(XScaleTarget > 1)
                    {
                        SR.size = SR.size + new Vector2(XChangeSpeed, 0);
                        // Starting width 2, speed 0.1 and target 1.5: the step at width 3 reaches
                        // a ratio of 1.5, after 10 steps.
                        if(SR.size.x / _sliceXAtInit >= XScaleTarget)
                        {
                            _xfinish = true;
                        }
                    } else if(XScaleTarget < 1)
                    {
                        SR.size = SR.size + new Vector2(-XChangeSpeed, 0);
                        if(SR.size.x / _sliceXAtInit <= XScaleTarget)
                        {
                            _xfinish = true;
                        }
                    }
                    else
                    {
                        // A target of exactly 1 means no change, so the axis is marked done
                        // without resizing.
                        _xfinish = true;
                    }
                }

                if(YChangeSpeed > 0 && !_yfinish)
                {
                    if(YScaleTarget > 1)
                    {
                        SR.size = SR.size + new Vector2(0, YChangeSpeed);
                        if(SR.size.y / _sliceYAtInit >= YScaleTarget)
                        {
                            _yfinish = true;
                        }
                    }
                    else if(YScaleTarget < 1)
                    {
                        SR.size = SR.size + new Vector2(0, -YChangeSpeed);
                        if(SR.size.y / _sliceYAtInit <= YScaleTarget)
                        {
                            _yfinish = true;
                        }
                    }
                    else
                    {
                        _yfinish = true;
                    }
                }
            }

            if(_xfinish && _yfinish)
            {
                // This runs in the same step that finishes the last axis, so that axis's target
                // size is never drawn.
                SR.size = new Vector2(_sliceXAtInit, _sliceYAtInit);
                if(OnRunFinish != null)
                {
                    OnRunFinish();
                }
                State = EState.Idle;
                Debug.Log("scale run ok");
            }
		}


	}
}
