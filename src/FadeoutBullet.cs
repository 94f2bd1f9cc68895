/*
 * A bullet that dies when its SpriteSliceRunner finishes a run.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class FadeoutBullet : Bullet
{
    public SpriteSliceRunner SSR;

    protected override void Awake()
    {
        base.Awake();
        if(SSR == null)
        {
            SSR = GetComponent<SpriteSliceRunner>();
        }
        if(SSR != null)
        {
            // Assigning with = replaces any callback already set on the runner, so OnDead is its
            // only listener.
            SSR.OnRunFinish = OnDead;
        }
    }
}
