/*
 * Opens the TutorialMask children of this object by their child name, either at once or after a
 * real-time delay, and closes them all again.
 */
using System.Collections;
using UnityEngine;

public class UITutorialCtrl : MonoBehaviour
{
    public TutorialMask GetTutorialMaskByName(string name)
    {
        // Transform.Find with a plain name only looks among the direct children, so a mask nested
        // deeper is not found.
        Transform find = this.transform.Find(name);
        if (find != null)
        {
            return find.GetComponent<TutorialMask>();
        }
        return null;
    }
    public void ShowTutorial(string maskPanelName, float delayTime = 0)
    {
        TutorialMask tm = GetTutorialMaskByName(maskPanelName);
        if (tm == null)
        {
            Debug.LogError("bad tutorial mask panel name");
            return;
        }
        // A delay of zero or less opens the mask within this same call.
        if (delayTime > 0)
        {
            StartCoroutine(DelayShow(tm, delayTime));
        }
        else
        {
            tm.OpenPanel();
        }
    }
    // Real time is used, because the choose-item panel keeps timeScale at zero.
    IEnumerator DelayShow(TutorialMask tm, float delayTime)
    {
        float showAt = Time.unscaledTime + delayTime;
        while (Time.unscaledTime < showAt)
        {
            yield return null;
        }
        tm.OpenPanel();
    }
    /// <summary>
    /// Also drops the masks still waiting for their delay.
    /// </summary>
    public void CloseAll()
    {
        StopAllCoroutines();
        // Passing true includes inactive masks, so hidden ones are closed too.
        TutorialMask[] masks = GetComponentsInChildren<TutorialMask>(true);
        for (int i = 0; i < masks.Length; i++)
        {
            masks[i].ClosePanel();
        }
    }
}
