using UnityEngine;

/// <summary>
/// Sends a pooled clone back to its pool DelayTime seconds after each start, like
/// PoolItemRecycleTimer but started by hand (CommSoundFXCtrl sets DelayTime to the clip length).
/// </summary>
public class AutoDelayRecyle : MonoBehaviour
{
    public float DelayTime = 1f;

    public void StartDelayRecycle()
    {
        Invoke("RecycleMe", DelayTime);
    }

    protected void RecycleMe()
    {
        GetComponent<PoolItemTag>().RecycleMe();
    }
}
