/*
 * Deactivates this object DelaySec seconds after each time it is enabled.
 */
using UnityEngine;

public class SelfDelayHide : MonoBehaviour
{
    public float DelaySec=1f;

    public void OnEnable() {
        Invoke("HideMe", DelaySec);
    }

    public void HideMe() {
        gameObject.SetActive(false);
    }
}
