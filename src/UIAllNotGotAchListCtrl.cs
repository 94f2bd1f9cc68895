/*
 * Rebuilds the list of pending achievements with one row per achievement group, showing only the
 * first level in that group not yet obtained.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIAllNotGotAchListCtrl : MonoBehaviour
{
    public List<UIAchNotGotItem> ItemList = null;
    public UIAchNotGotItem ItemTemplate;
    public Transform CloneToPut;

    public void OnEnable()
    {
    }

    //************** Public **************
    public void RefreshAll()
    {
        // destroy all
        if (ItemList != null)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                // DestroyImmediate removes the old rows at once, so they are gone from CloneToPut
                // before the new clones are added.
                GameObject.DestroyImmediate(ItemList[i].gameObject);
            }
        }
        ItemList = new List<UIAchNotGotItem>();
        var totalAch = GameRuntimeAchMgr.GetAllAchGrouped();
        var groupKeys = new List<AchGroup.EAchGroup>(totalAch.Keys);
        for (int i = 0; i < groupKeys.Count; i++)
        {
            var itemsOfGroup = totalAch[groupKeys[i]];
            for (int j = 0; j < itemsOfGroup.Count; j++)
            {
                // find first unachieved and show as Unachieved here
                if (itemsOfGroup[j].HasGotAch() == false)
                {
                    var clone = GameObject.Instantiate(ItemTemplate.gameObject, CloneToPut);
                    clone.SetActive(true);
                    var cloneCtrl = clone.GetComponent<UIAchNotGotItem>();
                    // Passes the level as a one-based position, so the third of five levels shows
                    // "3/5".
                    cloneCtrl.ShowAsNotGotAch(itemsOfGroup[j], j+1, itemsOfGroup.Count);
                    ItemList.Add(cloneCtrl);
                    // Stops at the first unobtained level; a group whose levels are all obtained
                    // adds no row.
                    break;
                }
            }
        }
    }
}
