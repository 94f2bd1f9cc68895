using UnityEngine;

public class UITabletDispCtrl : MonoBehaviour {

	/// <summary>
	/// Physical diagonal from pixels and dpi, e.g. 1536x2048 at 264 dpi is about 9.7 inches.
	/// </summary>
	public static float DeviceDiagonalSizeInInches()
	{
		// An unknown dpi is reported as 0: no size can be known, so it counts as no tablet.
		if (Screen.dpi == 0)
		{
			return 0;
		}
		float screenWidth = Screen.width / Screen.dpi;
		float screenHeight = Screen.height / Screen.dpi;
		float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
		
		Debug.Log("Getting device inches: " + diagonalInches);
		
		return diagonalInches;
	}

	public static bool IsTablet()
	{
		// A diagonal of 7.2 inches or more counts as a tablet.
		return DeviceDiagonalSizeInInches() >= 7.2f;
	}

	public static bool IsSquareTablet()
	{
		// Below 1.5 width/height, e.g. 4:3 at 1.33, counts as square; portrait screens also fall
		// below it.
		float aspect = (float)Screen.width / (float)Screen.height;
		if(aspect < 1.5f && IsTablet())
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
