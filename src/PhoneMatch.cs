/*
 * Nudges the joystick and button anchors once, at start, to fit the screen's shape. The offsets
 * are added to the current positions, so each further run would move them again.
 */
using UnityEngine;

public class PhoneMatch : MonoBehaviour {
	
	public RectTransform JoystickAnchor;
	public RectTransform ButtonsAnchor;

	void Start () 
	{
		Resolution[] res = Screen.resolutions;
		// Width over height: for example, 2436x1125 gives about 2.17 and takes the first branch,
		// while 1334x750 gives about 1.78 and falls through to the exact-size check.
		float rate = (float)Screen.width / Screen.height;
		Debug.Log("screen rate = " + rate + "(" + Screen.width + ":" + Screen.height + ")");

		if(rate > 2.1)
		{
			JoystickAnchor.anchoredPosition += new Vector2(-100, 0);
			ButtonsAnchor.anchoredPosition += new Vector2(100, 0);
		}
		else if(Screen.width == 1334 && Screen.height == 750)
		{
			JoystickAnchor.anchoredPosition += new Vector2(35, 0);
		}
	}
}
