/*
 * A flame bullet that swaps its collider shape from a per-frame table and randomly mirrors itself
 * on each reuse.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
public class FlameBullet : Bullet
{
	public PolygonCollider2D[] FrameColliders;

    public void UseColliderPointsAtFrame(int i)
    {
        // The cast throws if the bullet's collider is not a PolygonCollider2D. The index must be
        // within FrameColliders.
        PolygonCollider2D collider = (PolygonCollider2D)_collider;
        collider.points = FrameColliders[i].points;
    }
    public override void ReuseReset()
    {
        base.ReuseReset();
        float xScale = 1;
        // When RandomIdx returns 0, x scale is -1, which flips the flame horizontally.
        if(RandomUtil.RandomIdx(2, false) == 0)
        {
            xScale = -1;
        }
        transform.localScale = new Vector3(xScale, 1, 1);
    }
}
