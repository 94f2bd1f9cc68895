/*
 * Keeps a UI toggle in step with a saved dynamic-joystick choice. Flipping the toggle stores 1 or
 * 0 under a PlayerPrefs key, asks the gameplay panel to recheck its joysticks, then redraws the
 * toggle from the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleDynamicJoystick : MonoBehaviour {

	public Toggle UIToggle;

	private static string saveKey = "option_dynamic_joystick";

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
		if(IsUsingDynamicJoystick())
		{
			// Setting isOn raises onValueChanged only when the value differs, so this redraw does
			// not save again.
			UIToggle.isOn = true;
		}
		else
		{
			UIToggle.isOn = false;
		}
	}

	public void OnToggleChanged(bool isChecked)
	{
		int savedValue = 0;
		if(isChecked)
		{
			savedValue = 1;
		}
		PlayerPrefs.SetInt(saveKey, savedValue);

		UICanvas.Instance.PanelGamePlay.CheckAndShowDynamicJoysticks();

		RefreshDisp();
	}

	public static bool IsUsingDynamicJoystick()
	{
		if(PlayerPrefs.GetInt(saveKey, 0) > 0)
		{
			return true;
		}
		
		return false;
	}
}
