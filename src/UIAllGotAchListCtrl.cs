/*
 * Rebuilds the list of earned achievements by destroying the previous rows and cloning the
 * template once for each achievement already obtained.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAllGotAchListCtrl : MonoBehaviour
{

    public List<UIAchGotItem> ItemList;
    public UIAchGotItem ItemTemplate;
    public Transform CloneToPut;

    //************** Public **************

    public void RefreshAll()
    {
        if (ItemList != null)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                // Destroy is deferred until the end of the frame, so old rows remain in the
                // hierarchy during this rebuild.
                Destroy(ItemList[i].gameObject);
            }
        }

        var allAch = GameRuntimeAchMgr.GetAllAch();
        ItemList = new List<UIAchGotItem>();
        // Walks the list backwards, so the last achievements in the manager's order appear first.
        for (int i = allAch.Count - 1; i >= 0; i--)
        {
            if (allAch[i].HasGotAch())
            {
                var clone = GameObject.Instantiate(ItemTemplate.gameObject, CloneToPut);
                clone.SetActive(true);
                var cloneCtrl = clone.GetComponent<UIAchGotItem>();
                cloneCtrl.ShowAsGotAch(allAch[i]);
                ItemList.Add(cloneCtrl);
            }
        }
    }
}
