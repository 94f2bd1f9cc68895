/*
 * Mission selection panel with ten missions per page. On open it goes to the page holding the
 * mission after the highest completed one, then numbers the page's items and sets the equipment
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelMissions : UIPanel {
	public int CurrentPageNo = 1;
	public Text TxtRange;
	public Transform MissionBlockGrids;
	public GameObject EquipmentLockMask;
	public Button BtnEquipment;


	public override void OpenPanel ()
	{
		base.OpenPanel ();
		
		int maxCompleteLevel = MissionModeCtrl.GetMaxCompletedLevel();
		int mPerPage = 10;
		// For example, 23 completed gives page 3 (21 to 30), and 20 completed also gives page 3.
		// If the last mission were 100 and all were completed, page 11 would drop back to 10.
		CurrentPageNo = (maxCompleteLevel / mPerPage) + 1;
		if(maxCompleteLevel == MissionModeCtrl.MaxMissionNumber)
		{
			CurrentPageNo -= 1;
		}

		DispCurrentPage();

		DispEquipment();
	}

	public void DispCurrentPage()
	{
		int start = (CurrentPageNo - 1) * 10 + 1;
		int end = start + 9;

		TxtRange.text = start + " - " + end;

		// Items are numbered in child order, so the order of the grid's children decides which
		// mission each item shows.
		UIMissionItem[] items = MissionBlockGrids.GetComponentsInChildren<UIMissionItem>();
		for(int i=0; i<items.Length; i++)
		{
			items[i].MissionNumber = start + i;
			items[i].DispMission();
		}
	}

	public void DispEquipment()
	{
		MissionEquipLock eqmLock = new MissionEquipLock();
		if(eqmLock.HasUnlocked())
		{
			EquipmentLockMask.SetActive(false);
			BtnEquipment.interactable = true;
		}
		else
		{
			EquipmentLockMask.SetActive(false);
			BtnEquipment.interactable = false;
		}
	}

}
