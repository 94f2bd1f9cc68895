/*
 * Builds one unlock row per ItemNames entry under UpgradeItemParent by cloning a template, and can
 * reorder the rows so locked items come first. Awake sets each clone's ItemName, and the clone's
 * Start, which runs later, builds its item from that name. Reorder needs every row to have reached
 * that point.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUnlockResearchItemOrder : MonoBehaviour {
	public string[] ItemNames;

	public UIUnlockResearchItem theItemTmplt;

	public Transform UpgradeItemParent;

	public void Awake()
	{
		if(UpgradeItemParent == null)
		{
			UpgradeItemParent = this.transform;
		}
		
		// instantiate display objects by names
		for(int i=0; i<ItemNames.Length; i++)
		{
			// Clones are added in ItemNames order, which stays their order until Reorder runs.
			GameObject uiObj = GameObject.Instantiate(theItemTmplt.gameObject, UpgradeItemParent);
			UIUnlockResearchItem unlockItem = uiObj.GetComponent<UIUnlockResearchItem>();
			unlockItem.ItemName = ItemNames[i];
			uiObj.SetActive(true);
		}
	}

	// reorder the ui items, 
	// first put the locked ones in front,
	// then put the unlocked ones.
	public void Reorder()
	{
		Debug.Log("Reorder !");

		UIUnlockResearchItem[] unlockItems = UpgradeItemParent.GetComponentsInChildren<UIUnlockResearchItem>();
		List<UIUnlockResearchItem> lockedList = new List<UIUnlockResearchItem>();
		List<UIUnlockResearchItem> unlockedList = new List<UIUnlockResearchItem>();
		for(int i=0; i<unlockItems.Length; i++)
		{
			if(unlockItems[i].theItem == null)
			{
				// If any row has no item yet, the whole reorder is dropped and nothing moves,
				// because the sibling indices are only set after this loop.
				return;
			}
			else if(unlockItems[i].theItem.HasUnlocked())
			{
				unlockedList.Add(unlockItems[i]);
			}
			else
			{
				lockedList.Add(unlockItems[i]);
			}
		}

		Debug.Log("lockedList count " + lockedList.Count);
		Debug.Log("unlockedList count " + unlockedList.Count);

		// put those locked ones in the front
		int j = 0;
		// Each group keeps its current relative order: rows L1, U1, L2 end up as L1, L2, U1.
		for(int i=0; i<lockedList.Count; i++)
		{
			Debug.Log("lockedList[i].transform " + i + " " + j);
			lockedList[i].transform.SetSiblingIndex(j);
			j = j+1;
		}

		for(int i=0; i<unlockedList.Count; i++)
		{
			unlockedList[i].transform.SetSiblingIndex(j);
			j = j+1;
		}

	}

}
