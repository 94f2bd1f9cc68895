/*
 * Shows star gains. Each gain clones the row template under this object with the amount, refreshes
 * the total from the current play mode's runtime star count, and turns on a burst effect for gains
 * of 200 or more.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
public class UIMoneyStarDisp : MonoBehaviour {

	public UIMoneyStarDispRow Template;
	public Text TxtAmount;

    public GameObject MoneyStarBoom;

	public void DispGetMoneyStar(int amount){
		// Every call adds a new row; none are removed here.
		GameObject dispRow = GameObject.Instantiate (Template.gameObject, this.transform);
		UIMoneyStarDispRow ms = dispRow.GetComponent <UIMoneyStarDispRow> ();
		ms.TxtAmount.text = "+" + amount;
		dispRow.SetActive (true);

        RefreshMoneyToGet();

        if(amount >= 200)
        {
            ShowMoneyStarBoom();
        }
	}

	/// <summary>
	/// Text stays unchanged for other modes, or in Mission mode with no current mission.
	/// </summary>
	public void RefreshMoneyToGet(){
		if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade) {

			TxtAmount.text = string.Empty + GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime;

		} else if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Mission) {

			if (GamePlayCtrl.Instance.MissionMode.CurrMission != null) {
				TxtAmount.text = string.Empty + GamePlayCtrl.Instance.MissionMode.CurrMission.StarGotInRuntime;
			}

		} else if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless) {
			TxtAmount.text = string.Empty + GamePlayCtrl.Instance.EndlessLevelMode.StarGotInRuntime;
		}

	}

    public void ShowMoneyStarBoom()
    {
        MoneyStarBoom.SetActive(true);
    }
}
