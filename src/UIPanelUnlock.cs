/*
 * Unlock shop panel with a skills list and an abilities list, each ordered by a
 * UIUnlockResearchItemOrder. Every time it is enabled it refreshes the star count and each row's
 * price, buttons and toggle, and it reorders the rows so locked items come first. With ads in use
 * it checks the ad gift once a second. Switching tabs shows one list, scrolls both lists to the
 * top and reorders a moment later.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelUnlock : UIPanel {
	public UIUnlockTypeCtrl TabTypeCtrl;
	public ScrollRect ScrollViewSkill;
	public ScrollRect ScrollViewAbilities;
	public UIUnlockResearchItemOrder SkillItemsOrder;
	public UIUnlockResearchItemOrder AbilityItemsOrder;

	public Text TxtStarNumber;

	public GameObject ADGiftButton;

	public void Start()
	{
		RefreshAfterPurchase();
		ADGiftButton.SetActive(false);
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		RefreshAfterPurchase();

		// reorder once when panel appear
		RefreshItemsOrder();

		if(ADUtil.IsUsingAD())
		{
			// Runs now and then every second until OnDisable cancels it. The method is looked up
			// by its name string, so renaming RefreshADTGift stops the polling without any error.
			this.InvokeRepeating("RefreshADTGift", 0, 1.0f);

			var playCount = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
			// The count less one must be over 10, so the banner appears from the 12th play onward.
			playCount = playCount - 1;
			if(playCount > 10)
			{
				ADUtil.Instance.ShowBannerAD();
			}
		}
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();

		// Cancels every pending Invoke on this component: the gift polling and any delayed
		// reorder.
		this.CancelInvoke();

		if(ADUtil.IsUsingAD())
		{
			ADUtil.Instance.HideBannerAD();
		}
	}

	
	public void ShowAsSkillUnlock()
	{
		ScrollViewSkill.gameObject.SetActive(true);
		ScrollViewAbilities.gameObject.SetActive(false);
		
		ScrollViewSkill.verticalNormalizedPosition = 1.0f;
		ScrollViewAbilities.verticalNormalizedPosition = 1.0f;

		RefreshAfterPurchase();

		// Reorder does nothing if any row still lacks its item, which a row only gets in its
		// Start, so the reorder is run a little later.
		this.Invoke("RefreshItemsOrder", 0.02f);

	}
	
	public void ShowAsAbilityUnlock()
	{
		ScrollViewSkill.gameObject.SetActive(false);
		ScrollViewAbilities.gameObject.SetActive(true);
		
		ScrollViewSkill.verticalNormalizedPosition = 1.0f;
		ScrollViewAbilities.verticalNormalizedPosition = 1.0f;

		RefreshAfterPurchase();

		this.Invoke("RefreshItemsOrder", 0.02f);
	}
	
	public void RefreshStarNumber()
	{
		TxtStarNumber.text = string.Empty + GameGlobalData.StarAmount;
	}

	// to refresh the upgrade button, level disps of every item
	// this should be called after player purchase some new items happen.
	public void RefreshAllUnlockItems()
	{
		UIUnlockResearchItem[] u_is = this.transform.GetComponentsInChildren<UIUnlockResearchItem>();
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
		RefreshAllUnlockItems();
	}

	public void RefreshStarNumberWhenChanged()
	{
		// Compares against the displayed text, so rows are only refreshed when the star total
		// differs from what is shown.
		if(GameGlobalData.StarAmount.ToString() != TxtStarNumber.text)
		{
			RefreshStarNumber();
			RefreshAllUnlockItems();
		}
	}

	public void RefreshItemsOrder()
	{
		SkillItemsOrder.Reorder();
		AbilityItemsOrder.Reorder();
	}

	public void RefreshADTGift()
	{
		if(ADUtil.IsUsingAD())
		{
			if(ADUtil.Instance.IsGiftReady())
			{
				ADGiftButton.SetActive(true);
			}
			else
			{
				ADGiftButton.SetActive(false);
				// Star changes are only picked up on ticks when no gift is ready.
				RefreshStarNumberWhenChanged();
			}
		}
	}
}
