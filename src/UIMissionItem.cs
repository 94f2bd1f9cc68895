/*
 * One mission button: it shows its number, is playable when it is at most one past the highest
 * unlocked mission, and starts mission mode at that number.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMissionItem : MonoBehaviour {
	public int MissionNumber;
	public GameObject LockMask;
	public TwoStateItemCtrl Scores;
	public Button Btn;
	public Text TxtMissionNum;
	
	public void DispMission()
	{
		TxtMissionNum.text = string.Empty + MissionNumber;
		
		int maxUnlockMission = MissionModeCtrl.GetMaxUnlockedMission();
		// With 4 as the highest unlocked mission, 5 is still playable and shows its score, while 6
		// is locked and shows zero markers.
		if(MissionNumber <= maxUnlockMission + 1)
		{
			Btn.interactable = true;
			LockMask.SetActive(false);
			
			Scores.DispItemsByIntValue(MissionModeCtrl.GetMissionScore(MissionNumber));
		}
		else
		{
			Btn.interactable = false;
			LockMask.SetActive(true);
			Scores.DispItemsByIntValue(0);
		}
	}
	
	public void StartTheMission()
	{
		MissionModeCtrl.ToGoMissionNumber = MissionNumber;
		GamePlayCtrl.Instance.StartGame(GameDef.EGamePlayMode.Mission);
	}

}
