/*
 * Recycles this object ToRecycleTimer seconds after each enable, through a PoolItemTag that is
 * looked up if none is assigned. With no tag, nothing happens.
 */
using UnityEngine;

public class PoolItemRecycleTimer : MonoBehaviour
{

    public PoolItemTag PITag; //记录recycle物体
    public float ToRecycleTimer = 1f;


    public void OnEnable() { //run这个回收
        Invoke("TryToRecycle", ToRecycleTimer);
    }

    public void TryToRecycle() {
        if (PITag == null)
        {
            PITag = GetComponent<PoolItemTag>();
        }
        if (PITag == null)
        {
            return;
        }

        PITag.RecycleMe();
    }

}
