/*
 * Plays lists of sprite frames on a SpriteRenderer. PlayAnim resets the animation and shows its
 * first frame at once, Update shows one more frame every 1/FrameRate seconds, and each shown frame
 * fires the events set for its index. Simple2DAnimation holds one such list.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 易用的简单2D动画(注意 SimpleAnimation  使用的贴图必须是精灵类型 IsSprite)
/// </summary>
public class Simple2DAnimator : MonoBehaviour
{
    public string StartAtName;
    public SpriteRenderer SR;

    public Simple2DAnimation[] AnimDefList;
    private Simple2DAnimation _lastAnim;
    private Simple2DAnimation _currAnim;
    private int _frameIdx;
    private Sprite _lastSprite;

    // 精灵动画方案：
    // 缺陷： 帧率不能太高，不能超过（60帧/待播 Sprite的数量），如20，最稳定，使用定点刷新
    // 优点： 精灵动画与场景看可以自动合批，效率较高
    private float _deltaTime;        // 播放动画的时间
    private float _nextSwitchTime;   // 播放下一帧的时间

    void Start()
    {
        if (SR == null)
        {
            SR = GetComponent<SpriteRenderer>();
        }
        if (AnimDefList != null)
        {
            for (int i = 0; i < AnimDefList.Length; i++)
            {
                // The loop keeps going after a match, so when names are duplicated the last
                // matching animation plays.
                if (!string.IsNullOrEmpty(StartAtName) && AnimDefList[i].Name == StartAtName)
                {
                    PlayAnim(AnimDefList[i]);
                }
            }

        }
    }

    void Update()
    {
        if (_currAnim != null)
        {
            //播放动画
            if (Time.time >= _nextSwitchTime)
            {
                // The rate is reread at each switch, so FrameRate 6 gives a frame every 1/6 second
                // and a changed rate takes effect from the next frame.
                _deltaTime = 1f / _currAnim.FrameRate;
                _nextSwitchTime = Time.time + _deltaTime;
                RefreshSprite();
            }
        }
    }

    void RefreshSprite()
    {
        if (SR == null)
        {
            SR = GetComponent<SpriteRenderer>();
        }

        if (_currAnim.FrameSprites == null)
        {
            return;
        }

        // A cycling animation restarts at frame 0. One that does not cycle keeps its last sprite
        // and stays current, so HasStopped remains false.
        if (_frameIdx >= _currAnim.FrameSprites.Length)
        {
            if (_currAnim.Cycle)
            {
                _frameIdx = 0;
            }
        }

        if (_frameIdx < _currAnim.FrameSprites.Length)
        {
            Sprite frameSpt = _currAnim.FrameSprites[_frameIdx];
            // _lastSprite skips reassigning a sprite that is already shown.
            if (frameSpt != _lastSprite)
            {
                SR.sprite = frameSpt;
                _lastSprite = SR.sprite;
            }
            // Events run before the index moves on, so RunAtFrame matches the frame now shown.
            // Frame 0 events also fire at each loop restart.
            CheckAndRunEvent();
            _frameIdx++;
        }
    }

    void CheckAndRunEvent()
    {
        if (_currAnim.OnFrameEventList != null && _currAnim.OnFrameEventList.Length > 0)
        {
            for (int i = 0; i < _currAnim.OnFrameEventList.Length; i++)
            {
                if (_currAnim.OnFrameEventList[i].RunAtFrame == _frameIdx)
                {
                    if (_currAnim.OnFrameEventList[i].RunEvent != null)
                    {
                        _currAnim.OnFrameEventList[i].RunEvent.Invoke();
                    }
                }
            }
        }
    }

    public void PlayAnim(Simple2DAnimation anim)
    {

        _lastAnim = _currAnim;
        _currAnim = anim;
        _lastSprite = null;
        // FrameRate 0 makes the interval infinite, so only the first frame ever shows.
        _deltaTime = 1f / _currAnim.FrameRate;
        _nextSwitchTime = Time.time + _deltaTime;
        _frameIdx = 0;
        RefreshSprite();
    }

    /// <summary>
    /// 停止动画
    /// </summary>
    public void StopAnim() {
        _lastAnim = _currAnim;
        // The current sprite stays on screen; Update simply stops switching frames.
        _currAnim = null;
        Debug.Log("AnimStopped");

    }

    public bool HasStopped() {
        return _currAnim == null;
    }

    public string GetCurrentAnimName() {
        if (_currAnim != null)
        {
            return _currAnim.Name;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// A null or empty name matches nothing and only logs an error.
    /// </summary>
    public void PlayAnimByName(string name) {
        for (int i = 0; i < AnimDefList.Length; i++)
        {
            if (!string.IsNullOrEmpty(name) && AnimDefList[i].Name == name)
            {
                PlayAnim(AnimDefList[i]);
                return;
            }
        }
        Debug.LogError("can not find anim name:" + name);
    }

}


[Serializable]
public class Simple2DAnimation
{
    public string Name;
    public bool Cycle;
    public Sprite[] FrameSprites;
    public float FrameRate = 6f;
    public OnFrameEvent[] OnFrameEventList;

    [Serializable]
    public class OnFrameEvent
    {
        /// <summary>
        /// Index into FrameSprites, counted from 0, at which RunEvent fires.
        /// </summary>
        public int RunAtFrame;
        public OnFrameRunEvent RunEvent;
        [Serializable]
        public class OnFrameRunEvent : UnityEvent { } 
    }
}
