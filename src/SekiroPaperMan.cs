/*
 * Spinning paper-man enemy: Start chooses a random spin direction and speed for the wrap's
 * Rotater, a slower target speed, a sprite style and a separate sprite spin. OtherInUpdate then
 * eases the wrap's spin toward that target each frame.
 */
using System;

using UnityEngine;

public class SekiroPaperMan : Enemy
{
    private float _endSpeed;
    private Rotater _rt;
    private float _dir; // 1:顺时针; -1:逆时针

    public Rotater SRRt;

    protected override void Start()
    {
        base.Start();

        _dir = 1f;
        if (RandomUtil.RandomBool())
        {
            _dir = -1f;
        }

        float spinSpeed = UnityEngine.Random.Range(0f, 1.5f);
        // The spin is applied to the wrap's Rotater, so the whole wrapped enemy turns around its
        // pivot.
        _rt = _wrap.GetComponent<Rotater>();
        if (_rt != null)
        {
            _rt.State = Rotater.EState.Running;
            _rt.Speed = spinSpeed * _dir;
            // The target keeps the same sign and is 10 to 50 percent of the start speed; for
            // example, a start of 1.0 with a factor of 0.3 ends near 0.3.
            _endSpeed = _rt.Speed * UnityEngine.Random.Range(0.1f, 0.5f);
        }

        if (RandomUtil.RandomBool())
        {
            this.SAnimator.PlayAnimByName("VStyle");
        }
        else
        {
            this.SAnimator.PlayAnimByName("HStyle");
        }

        float spinSign = 1f;
        if (RandomUtil.RandomBool())
        {
            spinSign = -1f;
        }

        // The sprite's own Rotater spins independently, with a direction unrelated to _dir.
        this.SRRt.Speed = spinSign * UnityEngine.Random.Range(0.1f, 0.4f);
    }

    protected override void OtherInUpdate()
    {
        if (_rt != null)
        {
            // Moves the speed 0.01 per frame toward the target from whichever side matches the
            // direction; going from 1.0 to 0.3 takes about 70 frames, and it may stop up to 0.01
            // past the target.
            if (_dir > 0)
            {
                if (_rt.Speed > _endSpeed)
                {
                    _rt.Speed -= 0.01f;
                }
            }
            else
            {
                if (_rt.Speed < _endSpeed)
                {
                    _rt.Speed += 0.01f;
                }
            }
        }
    }

}
