/*
 * Achievement-panel tabs: selects the first tab on start and on every enable, and switches the
 * panel's lists by tab object name.
 */
using UnityEngine;

public class UIAchPanelTabCtrl : UITabCtrl
{
    protected override void Start()
    {
        base.Start();

        OnHeadSelected(TabHeads[0]);
    }

    public void OnEnable()
    {
        if (TabHeads.Length > 0)
        {
            OnHeadSelected(TabHeads[0]);
        }
    }

    public override void OnHeadSelectedDo(UITabHead tabHead)
    {
        // Matches on the tab's GameObject name, so any other name does nothing.
        if (tabHead.gameObject.name == "Unachieved")
        {
            MonoSingleton<UICanvas>.Instance.PanelAchievement.ShowNotGot();
        }
        else if(tabHead.gameObject.name == "Achieved")
        {
            MonoSingleton<UICanvas>.Instance.PanelAchievement.ShowHasGot();
        }
    }
}
