using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The vibration option toggle, read by GuardPlayer.Vibrate.
/// </summary>
public class ToggleVibrate : MonoBehaviour {

	public Toggle UIToggle;

	/// <summary>
	/// Stored as 1 for on and 0 for off; an unset key reads as on.
	/// </summary>
	private static string saveKey = "option_vibrate";

	void Start()
	{
		if(UIToggle == null)
		{
			UIToggle = this.GetComponent<Toggle>();
		}
		
		if(UIToggle != null)
		{
			UIToggle.onValueChanged.AddListener(OnToggleChanged);
		}
		
		RefreshDisp();
	}

	void OnEnable()
	{
		// An unassigned UIToggle is only found by Start, which refreshes then.
		if(UIToggle != null)
		{
			RefreshDisp();
		}
	}
	
	public void RefreshDisp()
	{
		UIToggle.isOn = IsUsingVibrate();
	}

	public void OnToggleChanged(bool isChecked)
	{
		PlayerPrefs.SetInt(saveKey, isChecked ? 1 : 0);
	}

	public static bool IsUsingVibrate()
	{
		return PlayerPrefs.GetInt(saveKey, 1) > 0;
	}
}
