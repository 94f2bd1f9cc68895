using UnityEngine;

public class RateCtrl : MonoBehaviour {
	public GameObject Buttons;

	// this parameter is used to control the rate popup displayed each time when the game is opened
	// switch it to defalut value or true to pop rate up
	public bool ThisRunShow = true; 

	private string _neverShowKey = "RateNeverShow";
	private string _hasRatedKey = "RateOK";

	public void CheckAndPopRate()
	{
		if(ThisRunShow && PlayerPrefs.GetInt(_neverShowKey, 0) == 0)
		{
			// On the first app open the prompt waits for 20 minutes of unscaled time; on later
			// opens it needs more than three plays and one minute.
			if(GameStatistic.GetStatNumber(GameStatistic.EItem.GameAppOpenCnt) == 1 && Time.unscaledTime >= 20 * 60)
			{
				// Clearing ThisRunShow limits the prompt to once per run.
				ThisRunShow = false;
				this.gameObject.SetActive(true);
			}
			if(GameStatistic.GetStatNumber(GameStatistic.EItem.GameAppOpenCnt) > 1 
			   &&  GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes) > 3 
			   && Time.unscaledTime >= 1 * 60)
			{
				ThisRunShow = false;
				this.gameObject.SetActive(true);
			}
		}
	}

	public void SetNeverShow()
	{
		// Persists, so the prompt never returns on later opens.
		PlayerPrefs.SetInt(_neverShowKey, 1);
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Only suppresses the prompt for the rest of this run.
	/// </summary>
	public void SetLaterShow()
	{
		ThisRunShow = false;
		this.gameObject.SetActive(false);
	}
}
