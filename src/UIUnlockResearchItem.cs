/*
 * One row in the unlock shop. At Start it builds its item object from the class named in ItemName,
 * fills in the icon and texts, and draws its purchase state. Locked items show a price and an
 * unlock button that is bright or dim by whether the stars suffice, while unlocked items show the
 * unlocked area. Buying spends stars, unlocks the item and has the unlock panel refresh every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class UIUnlockResearchItem : MonoBehaviour {
	public string ItemName;
	public UpgradeAbleItem theItem;

	public Image ImgIcon;
	public Text ItemNameTitle;
	public Text ItemDesc;
	
	public GameObject UnlockArea;

	public GameObject LockedArea;
	public Button UnlockBtn;
	public Text UnlockPriceTxt;
	public Image StarImg;
	public Text UnlockBtnTxt;


	public Toggle EnableToggle;

	protected void Start()
	{
		// get the item
		try
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			// ItemName must be the full type name of a class in this assembly with a public
			// parameterless constructor that derives from UpgradeAbleItem. Otherwise the error is
			// logged, theItem stays null and the row is left as the prefab shows it.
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


		RefreshPuchaseInfo();
	}

	public void RefreshPuchaseInfo()
	{
		// Also covers refreshes from the panel that arrive before Start has run or after a failed
		// lookup.
		if(theItem == null)
		{
			return;
		}

		RefreshPrice();
		RefreshBtnUsable();

		RefreshEnableToggle();
	}

	public void RefreshPrice()
	{
		UnlockPriceTxt.text = string.Empty + theItem.GetUnlockPrice();
	}

	public bool CanUnlockIt()
	{
		int price = theItem.GetUnlockPrice();
		// For example, a price of 30 can be unlocked with 30 stars but not with 29, and an item
		// that is already unlocked never can.
		if(price <= GameGlobalData.StarAmount
		   && !theItem.HasUnlocked())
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
			LockedArea.SetActive(false);
			UnlockArea.SetActive(true);
		}
		else
		{
			UnlockArea.SetActive(false);
			LockedArea.SetActive(true);

			if(CanUnlockIt())
			{
				UnlockBtn.interactable = true;
				StarImg.color = new Color(242.0f/255.0f, 179.0f/255.0f, 53.0f/255.0f);
				UnlockPriceTxt.color = new Color(242.0f/255.0f, 179.0f/255.0f, 53.0f/255.0f);
				UnlockBtnTxt.color = new Color(196.0f/255.0f, 221.0f/255.0f, 244.0f/255.0f);
			}
			else
			{
				UnlockBtn.interactable = false;
				// The dim set is the bright set at exactly half of each channel, marking an unlock
				// the player cannot afford.
				StarImg.color = new Color(121.0f/255.0f, 89.5f/255.0f, 26.5f/255.0f);
				UnlockPriceTxt.color = new Color(121.0f/255.0f, 89.5f/255.0f, 26.5f/255.0f);
				UnlockBtnTxt.color = new Color(98.0f/255.0f, 110.5f/255.0f, 122.0f/255.0f);
			}
		}
	}

	public void PurchaseUnlock()
	{
		if(CanUnlockIt())
		{
			// CostStars decides whether the unlock happens. The panel refresh runs in either case.
			if(GameGlobalData.CostStars(theItem.GetUnlockPrice()))
			{
				theItem.SetUnlocked();
			}
			UICanvas.Instance.PanelUnlock.RefreshAfterPurchase();
		}
	}



	public void CheckToggleAndSetEnable()
	{
		if(EnableToggle.isOn)
		{
			theItem.SetEnabled(true);
		}
		else
		{
			theItem.SetEnabled(false);
		}
	}
	
	public void RefreshEnableToggle()
	{
		if(theItem.IsEnabled())
		{
			EnableToggle.isOn = true;
		}
		else
		{
			EnableToggle.isOn = false;
		}
	}
}
