/*
 * Pooled 2D animation effect: ReuseReset replays the first animation in the animator's list.
 * OnAnimFinish hands the object back either to its own pool tag or to a named pool in the play
 * object manager.
 */
using UnityEngine;

public class SimpleAnimFX : MonoBehaviour, IPoolItem
{
    // ------------------------------------------------------
    // public field
    public Simple2DAnimator SAnimator;
    // ------------------------------------------------------
    // public method
    public virtual void ReuseReset()
    {
        // When the field is unassigned, the animator is looked up on the same object; if none is
        // found, an error is logged and nothing plays.
        if (SAnimator == null)
        {
            SAnimator = GetComponent<Simple2DAnimator>();
        }
        if (SAnimator == null)
        {
            Debug.LogError("lost animator error");
            return;
        }
        // An empty entry at index 0 logs an error instead of playing.
        if (SAnimator.AnimDefList[0] == null)
        {
            Debug.LogError("lost animation in animator error");
            return;
        }

        SAnimator.PlayAnim(SAnimator.AnimDefList[0]);
    }

    public void OnAnimFinish(string poolDirName)
    {
        // A null or empty name means the object returns through its own PoolItemTag, if it has
        // one.
        if (string.IsNullOrEmpty(poolDirName))
        {
            PoolItemTag poolTag = GetComponent<PoolItemTag>();
            if (poolTag != null)
            {
                poolTag.RecycleMe();
            }
        }
        else
        {
            // A named pool sends the object to the shared manager under that pool name.
            MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.RecycleCommon(gameObject, poolDirName);
        }
    }
    // ------------------------------------------------------
}
