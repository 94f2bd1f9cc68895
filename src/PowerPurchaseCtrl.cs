/*
 * Popup that offers power either through the purchase panel or through an award video, and sets
 * the video's award label from the play count each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerPurchaseCtrl : MonoBehaviour {

	public Text PowerVideoAward;

	public void OnEnable()
	{
		var finishedPlays = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
		// Example: a stat of 15 gives 14 finished plays, which falls in the 12 to 19 band and
		// shows +3.
		finishedPlays--;

		if(finishedPlays <12)
		{
			PowerVideoAward.text = "+5";
		}else if(finishedPlays<20)
		{
			PowerVideoAward.text = "+3";
		}else if(finishedPlays < 30)
		{
			PowerVideoAward.text = "+2";
		}else
		{
			PowerVideoAward.text = "+1";
		}
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
	}

	public void ShowPurchase()
	{
		MonoSingleton<UICanvas>.Instance.GamePurchaseCtrl.gameObject.SetActive(true);

		Close();
	}

	public void WatchVideo()
	{
		MonoSingleton<ADUtil>.Instance.ShowPowerVideoAD();
	}
}
