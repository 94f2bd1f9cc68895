/*
 * Upgrade shop panel with a skills list and an abilities list. The tab control calls a Show method
 * to show one list and scroll both lists to the top. On Start and on every enable, the panel
 * writes the star total and refreshes every UIUpgradeItem below it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelUpgrade : UIPanel {
	public UIUpgradeTypeCtrl UpgradeTabTypeCtrl;
	public ScrollRect ScrollViewSkill;
	public ScrollRect ScrollViewAbilities;
	
	public Text TxtStarNumber;

	public void Start()
	{
		RefreshAfterPurchase();
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		RefreshAfterPurchase();
	}
	
	public void ShowAsSkillUpgrade()
	{
		ScrollViewSkill.gameObject.SetActive(true);
		ScrollViewAbilities.gameObject.SetActive(false);

		// A vertical normalized position of 1 is the top of the list.
		ScrollViewSkill.verticalNormalizedPosition = 1.0f;
		ScrollViewAbilities.verticalNormalizedPosition = 1.0f;
	}
	
	public void ShowAsAbilityUpgrade()
	{
		ScrollViewSkill.gameObject.SetActive(false);
		ScrollViewAbilities.gameObject.SetActive(true);

		ScrollViewSkill.verticalNormalizedPosition = 1.0f;
		ScrollViewAbilities.verticalNormalizedPosition = 1.0f;
	}
	
	public void RefreshStarNumber()
	{
		TxtStarNumber.text = string.Empty + GameGlobalData.StarAmount;
	}
	
	// to refresh the upgrade button, level disps of every item
	// this should be called after player purchase some new items happen.
	public void RefreshAllUpgradeItems()
	{
		// Without the includeInactive flag, items in the hidden list are not found, so they are
		// not refreshed here.
		UIUpgradeItem[] u_is = this.transform.GetComponentsInChildren<UIUpgradeItem>();
		if(u_is != null)
		{
			for(int j=0; j<u_is.Length; j++)
			{
				if(u_is[j] != null)
				{
					u_is[j].RefreshPuchaseInfo();
				}
			}
		}
	}

	public void RefreshAfterPurchase()
	{
		RefreshStarNumber();
		RefreshAllUpgradeItems();
	}

}
