/*
 * Shows one-time tip panels, which are child objects of this transform found by name. A
 * PlayerPrefs integer stored per tip name records whether the tip should show again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICautionsCtrl : MonoBehaviour
{
    public UICautionTips GetCautionTipByName(string name)
    {
        Transform find = this.transform.Find(name);
        if(find != null)
        {
            return find.GetComponent<UICautionTips>();
        }
        return null;
    }
    public void ShowTutorial(string maskPanelName, float delayTime = 0)
    {
        UICautionTips tip = GetCautionTipByName(maskPanelName);
        if (tip == null)
        {
            // An unknown name logs an error and shows nothing.
            Debug.LogError("bad caution tip panel name");
            return;
        }
        if (delayTime > 0)
        {
            StartCoroutine(DelayShow(tip, delayTime));
        }
        else
        {
            tip.OpenPanel();
        }
    }
    IEnumerator DelayShow(UICautionTips tip, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        tip.OpenPanel();
    }
    public void CheckAndShowTip(string cautionName, float delayTime = 0)
    {
        // A missing key reads as 0, so a tip keeps showing until SetCautionNeverShow stores 1
        // under the same prefixed key.
        if (PlayerPrefs.GetInt(GameDef.SAVE_CAUTION_PREFIX + cautionName, 0) == 0)
        {
            ShowTutorial(cautionName, delayTime);
        }
    }
    public static void SetCautionNeverShow(string cautionName)
    {
        PlayerPrefs.SetInt(GameDef.SAVE_CAUTION_PREFIX + cautionName, 1);
    }
}
