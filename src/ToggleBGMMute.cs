/*
 * Binds a UI Toggle to a stored mute flag. The toggle writes 1 or 0 under saveKey and tells
 * GameBGMCtrl to recheck mute, and RefreshDisp sets the toggle from the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 写在GameObject中，配合GameBGMCtrl.CheckMuteCurrent()来使用
/// </summary>
public class ToggleBGMMute : MonoBehaviour
{
    private static string saveKey = "option_bgm_mute"; //1 muted , 0 ok

    public Toggle UIToggle;

    void Start()
    {
        if (UIToggle == null)
        {
            UIToggle = GetComponent<Toggle>();
        }

        if (UIToggle != null)
        {
            // The listener is added before RefreshDisp, so a stored flag that differs from the
            // toggle's starting state fires OnToggleChanged, which writes the same value back.
            UIToggle.onValueChanged.AddListener(OnToggleChanged);
        }
        
        RefreshDisp();
    }
    void OnEnable()
    {
        // An unassigned UIToggle is only found by Start, which refreshes then.
        if (UIToggle != null)
        {
            RefreshDisp();
        }
    }


    public void RefreshDisp() {
        if (IsBGMMute())
        {
            UIToggle.isOn = true;
        }
        else
        {
            UIToggle.isOn = false;
        }
    }

    public void OnToggleChanged(bool isChecked) {
        int muteInt = 0;
        if (isChecked)
        {
            muteInt = 1;
        }

        PlayerPrefs.SetInt(saveKey, muteInt);
        GameBGMCtrl.Instance.CheckMuteCurrent();
        // The toggle already holds this value, so setting isOn again fires no second change.
        RefreshDisp();
    }

    public static bool IsBGMMute() {
        
        if (PlayerPrefs.GetInt(saveKey, 0) > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
}
