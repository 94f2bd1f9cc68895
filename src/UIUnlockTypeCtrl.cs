using UnityEngine;

public class UIUnlockTypeCtrl : UITabCtrl {

	protected override void Start ()
	{
		base.Start ();
		
		// select the first head for default
		if(TabHeads.Length > 0)
			OnHeadSelected(TabHeads[0]);
	}
	
	protected void OnEnable()
	{
		// select the first head for default when is enabled
		if(TabHeads.Length > 0)
			OnHeadSelected(TabHeads[0]);
	}
	
	public override void OnHeadSelectedDo(UITabHead tabHead)
	{
		// Matches tab GameObject names; renaming a tab in the scene breaks this.
		if(tabHead.gameObject.name == "Skills")
		{
			UICanvas.Instance.PanelUnlock.ShowAsSkillUnlock();
		}
		else if(tabHead.gameObject.name == "Abilities")
		{
			UICanvas.Instance.PanelUnlock.ShowAsAbilityUnlock();
		}
	}
}
