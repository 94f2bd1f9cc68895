/*
 * One row in the upgrade shop. Its item object comes from the class named in ItemName, and its
 * state is redrawn on Start and whenever the upgrade panel refreshes. Locked items show only the
 * unlock area. Unlocked items show one marker per level up to the item's maximum, lit up to its
 * current level, plus either an upgrade button or a max-level tip. Either purchase spends stars,
 * changes the item, then has the upgrade panel refresh every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class UIUpgradeItem : MonoBehaviour {
	public string ItemName;
	public UpgradeAbleItem theItem;

	public Image ImgIcon;
	public Text ItemNameTitle;
	public Text ItemDesc;

	public GameObject LevelUpArea;
	public TwoStateItemCtrl LevelDispCtrl;
	public Text ItemUpgradeDesc;
	public Button UpgradeBtn;
	public Text PriceTxt;
	public Text UpgradeTxt;
	public GameObject LevelMaxTip;

	public GameObject UnlockArea;
	public Button UnlockBtn;
	public Text UnlockPriceTxt;
	public Text UnlockTxt;
	
	protected void Start()
	{
		// get the item
		try
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// ItemName must be the full type name of a class in this assembly with a public
			// parameterless constructor that derives from UpgradeAbleItem. Otherwise the error is
			// logged and theItem stays null, so every refresh returns early.
			object o = assembly.CreateInstance(ItemName);
			// CreateInstance gives null, not an exception, for a name that is no type
			theItem = (UpgradeAbleItem)o ?? throw new System.TypeLoadException(ItemName);
		}
		catch
		{
			Debug.LogError("can not get UpgradeAbleItem:" + ItemName);
			return;
		}

		ImgIcon.sprite = Resources.Load<Sprite>(theItem.GetIconPath());
		ItemNameTitle.text = theItem.GetLocalizedName();
		ItemDesc.text = theItem.GetLocalizedDescribe();
		ItemUpgradeDesc.text = theItem.GetLocalizedGetUpgradeDesc();

		RefreshPuchaseInfo();
	}

	public void RefreshPuchaseInfo()
	{
		if(theItem == null)
		{
			return;
		}

		RefreshPrice();
		RefreshBtnUsable();
		RefreshLevelDisp();
	}

	public void RefreshPrice()
	{
		PriceTxt.text = string.Empty + theItem.GetUpgradePrice();
		UnlockPriceTxt.text = string.Empty + theItem.GetUnlockPrice();
	}

	public bool CanPurchaseIt()
	{
		// The item must be affordable and below its maximum level: for example, a price of 50
		// needs at least 50 stars.
		int price = theItem.GetUpgradePrice();
		if(price <= GameGlobalData.StarAmount
		   && !theItem.HasLevelMax())
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool CanUnlockIt()
	{
		int price = theItem.GetUnlockPrice();
		// Only the price is checked here; the unlock area holding this button is shown only while
		// the item is locked.
		if(price <= GameGlobalData.StarAmount)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void RefreshBtnUsable()
	{
		if(theItem.HasUnlocked())
		{
			LevelUpArea.SetActive(true);
			UnlockArea.SetActive(false);

			if(theItem.HasLevelMax())
			{
				LevelMaxTip.SetActive(true);
				UpgradeBtn.gameObject.SetActive(false);
			}
			else
			{
				LevelMaxTip.SetActive(false);
				UpgradeBtn.gameObject.SetActive(true);
			}
			
			// At the maximum level the button is hidden, and CanPurchaseIt is false, so it is also
			// left non-interactable.
			if(CanPurchaseIt())
			{
				UpgradeBtn.interactable = true;
				UpgradeTxt.color = Color.white;
			}
			else
			{
				UpgradeBtn.interactable = false;
				UpgradeTxt.color = Color.gray;
			}
		}
		else
		{
			LevelUpArea.SetActive(false);
			UnlockArea.SetActive(true);

			if(CanUnlockIt())
			{
				UnlockBtn.interactable = true;
				UnlockTxt.color = Color.white;
			}
			else
			{
				UnlockBtn.interactable = false;
				UnlockTxt.color = Color.gray;
			}
		}
	}

	public void RefreshLevelDisp()
	{
		// The markers are rebuilt on every refresh: a maximum level of 5 at level 2 keeps five
		// markers with two lit and hides any markers past five.
		LevelDispCtrl.SetInitItems(LevelDispCtrl.transform, theItem.GetMaxLevel());
		LevelDispCtrl.DispItemsByIntValue(theItem.GetUpLevel());
	}

	public void PurchaseUpgrade()
	{
		if(CanPurchaseIt())
		{
			// CostStars decides whether the upgrade happens. The panel refresh runs in either
			// case.
			if(GameGlobalData.CostStars(theItem.GetUpgradePrice()))
			{
				theItem.Upgrade();
			}
			UICanvas.Instance.PanelUpgrade.RefreshAfterPurchase();
		}
	}
	
	public void PurchaseUnlock()
	{
		if(CanUnlockIt())
		{
			if(GameGlobalData.CostStars(theItem.GetUnlockPrice()))
			{
				theItem.SetUnlocked();
			}
			UICanvas.Instance.PanelUpgrade.RefreshAfterPurchase();
		}
	}
}
