/*
 * Upgrade panel tabs: the first head is selected at Start, and heads named "Skills" or "Abilities"
 * show that list; any other name does nothing.
 */
using UnityEngine;

public class UIUpgradeTypeCtrl : UITabCtrl {
	
	protected override void Start ()
	{
		base.Start ();
		OnHeadSelected(TabHeads[0]);
	}
	
	public override void OnHeadSelectedDo(UITabHead tabHead)
	{
		if(tabHead.gameObject.name == "Skills")
		{
			UICanvas.Instance.PanelUpgrade.ShowAsSkillUpgrade();
		}
		else if(tabHead.gameObject.name == "Abilities")
		{
			UICanvas.Instance.PanelUpgrade.ShowAsAbilityUpgrade();
		}
	}
}
