/*
 * Runs a paid quick-start panel for endless mode. Spending stars draws one gun and two skills by
 * weighted random choice, stores their type names in PlayerPrefs and shows them. GetQuickStartItem
 * reads the three stored names and rebuilds the items through DevCtrl. RefreshItemDisp uses it to
 * choose between the buy button and the info view, and it marks any cost the player cannot pay.
 * Both purchase paths run in the same order: take the stars, generate and save the items, redraw,
 * then ask the endless mode panel to refresh. ClearQuickItems blanks the keys, so the next display
 * shows the buy button again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EndlessQuickStartCtrl : MonoBehaviour {

    public class ItemWeightConf
    {
        public string Name = string.Empty;
        public int Weight = 1000;
    }

    public ArcadeLevelRewardConf RewardConf;

    public Button BtnQuickStart;
    public Text TxtStartCost;

    public GameObject GOQuickInfo;
    public Button BtnRefresh;
    public Text TxtRefreshCost;

    public UIItem GunItem;
    public UIItem Skill0Item;
    public UIItem Skill1Item;

    /// <summary>
    /// These are the PlayerPrefs keys for the three saved items. An empty value under the gun key
    /// is read as no quick start being held.
    /// </summary>
    private string _keyQuickItemGun = "ENDLESS_QI_GUN";
    private string _keyQuickItemSkill0 = "ENDLESS_QI_SKILL0";
    private string _keyQuickItemSkill1 = "ENDLESS_QI_SKILL1";

    public void OnEnable()
    {
        RefreshItemDisp();
    }

    /// <summary>
    /// The price doubles while ads are in use: 4000 stars instead of 2000.
    /// </summary>
    public int GetQuickStartCost()
    {
        if( ADUtil.IsUsingAD() )
        {
            return 4000;
        }
        return 2000;
    }

    /// <summary>
    /// The price is 2000 stars while ads are in use and 1000 otherwise.
    /// </summary>
    public int GetRefreshCost()
    {
        if( ADUtil.IsUsingAD() )
        {
            return 2000;
        }
        return 1000;
    }

    /// <summary>
    /// This overwrites all three keys with a fresh draw. Only each item's runtime type name is
    /// saved, so loading must map that name back through DevCtrl.
    /// </summary>
    public void GenNewItems()
    {
        Item gunItem = GenGunItem();
        Item[] skillItems = GenSkillItems();

        // Save Item
        PlayerPrefs.SetString(_keyQuickItemGun, gunItem.GetType().Name);
        PlayerPrefs.SetString(_keyQuickItemSkill0, skillItems[0].GetType().Name);
        PlayerPrefs.SetString(_keyQuickItemSkill1, skillItems[1].GetType().Name);
    }

    /// <summary>
    /// Returns null when no gun name is stored, and RefreshItemDisp treats null as nothing bought.
    /// Otherwise it builds three slots: the gun at 0 and the skills at 1 and 2. Only the gun key is
    /// checked, so the skill lookups receive whatever strings are stored.
    /// </summary>
    public Item[] GetQuickStartItem()
    {
        string gunName = PlayerPrefs.GetString(_keyQuickItemGun, string.Empty);
        if (string.IsNullOrEmpty(gunName))
        {
            return null;
        }

        Item[] itemList = new Item[3];
        
        itemList[0] = DevCtrl.GetWeaponItemByNameString(gunName);

        string skill0 = PlayerPrefs.GetString(_keyQuickItemSkill0);
        string skill1 = PlayerPrefs.GetString(_keyQuickItemSkill1);

        itemList[1] = DevCtrl.GetSkillItemByNameString(skill0);
        itemList[2] = DevCtrl.GetSkillItemByNameString(skill1);

        return itemList;
    }

    public void RefreshItemDisp()
    {
        Item[] items = GetQuickStartItem();
        if(items == null)
        {
            BtnQuickStart.gameObject.SetActive(true);
            GOQuickInfo.SetActive(false);
        }else
        {
            BtnQuickStart.gameObject.SetActive(false);
            GOQuickInfo.SetActive(true);
            GunItem.theItem = items[0];
            Skill0Item.theItem = items[1];
            Skill1Item.theItem = items[2];
            GunItem.RefreshItem();
            Skill0Item.RefreshItem();
            Skill1Item.RefreshItem();
        }

        TxtStartCost.text = GetQuickStartCost().ToString();
        TxtRefreshCost.text = GetRefreshCost().ToString();

        // A cost above the current stars disables the button and turns the price red. Equal counts
        // as affordable, so 2000 stars against a 2000 cost stays enabled.
        int stars = GameGlobalData.StarAmount;
        if (GetQuickStartCost() > stars)
        {
            TxtStartCost.color = Color.red;
            BtnQuickStart.interactable = false;
        }
        else
        {
            TxtStartCost.color = Color.white;
            BtnQuickStart.interactable = true;
        }
        if (GetRefreshCost() > stars)
        {
            TxtRefreshCost.color = Color.red;
            BtnRefresh.interactable = false;
        }
        else
        {
            TxtRefreshCost.color = Color.white;
            BtnRefresh.interactable = true;
        }

    }

    public void BuyUseQuickStart()
    {
        int nowStars = GameGlobalData.StarAmount;
        // The star check is repeated here, so a purchase cannot go through on a button that was
        // left enabled after the stars changed.
        if (GetQuickStartCost() <= nowStars)
        {

            GameGlobalData.CostStars(GetQuickStartCost());
            GenNewItems();
            RefreshItemDisp();

            // The endless mode panel redraws its own star count after the spend.
            UICanvas.Instance.PanelGuardSubMode.EndlessModeCtrl.OnCharactorFocusChanged();
        }
    }

    public void BuyRefreshItems()
    {
        int nowStars = GameGlobalData.StarAmount;
        if (GetRefreshCost() <= nowStars)
        {
            GameGlobalData.CostStars(GetRefreshCost());
            GenNewItems();
            RefreshItemDisp();

            UICanvas.Instance.PanelGuardSubMode.EndlessModeCtrl.OnCharactorFocusChanged();
        }
    }

    public void ClearQuickItems()
    {
        PlayerPrefs.SetString(_keyQuickItemGun, string.Empty);
        PlayerPrefs.SetString(_keyQuickItemSkill0, string.Empty);
        PlayerPrefs.SetString(_keyQuickItemSkill1, string.Empty);
    }

    /// <summary>
    /// Takes the gun entries that have a class name and draws one by weight. The loop shape matches
    /// GenSkillItems with count fixed at 1, so there is a single draw and items[0] is returned.
    /// </summary>
    public Item GenGunItem()
    {
        ArcadeLevelRewardConf.ItemRewardConf[] itemList = new ArcadeLevelRewardConf.ItemRewardConf[RewardConf.Guns.Length];
        for (int i = 0; i < RewardConf.Guns.Length; i++)
        {
            itemList[i] = RewardConf.Guns[i].Clone();
        }

        List<ArcadeLevelRewardConf.ItemRewardConf> list = new List<ArcadeLevelRewardConf.ItemRewardConf>();
        for (int i = 0; i < itemList.Length; i++)
        {
            if (!string.IsNullOrEmpty(itemList[i].ItemClassName))
            {
                list.Add(itemList[i]);
            }
        }

        int count = 1;
        string[] nameList = new string[count];
        for (int i = 0; i < count; i++)
        {
            int[] weightList = new int[list.Count];
            for (int j = 0; j < list.Count; j++)
            {
                weightList[j] = list[j].RandomWeight;
            }

            int itemIdx = RandomUtil.RandomIdxUseWeight(weightList);

            nameList[i] = list[itemIdx].ItemClassName;

            list.RemoveAt(itemIdx);
        }

        Item[] items = new Item[count];
        for (int i = 0; i < nameList.Length; i++)
        {
            items[i] = DevCtrl.GetWeaponItemByNameString(nameList[i]);
        }

        return items[0];
    }

    public Item[] GenSkillItems()
    {
        // Dup it.
        ArcadeLevelRewardConf.ItemRewardConf[] itemList = new ArcadeLevelRewardConf.ItemRewardConf[RewardConf.Skills.Length];
        // The unlock filter below blanks ItemClassName on the entries held in itemList.
        for (int i = 0; i < RewardConf.Skills.Length; i++)
        {
            itemList[i] = RewardConf.Skills[i].Clone();
        }

        // Remove Skill not unlocked.
        List<SkillItem> allSkill = SkillItemMgr.GetAllSkillItem();
        // For each locked skill, this blanks the first entry whose class name equals the skill's
        // type name. Because of the break, a second entry with the same name stays in the pool.
        for (int i = 0; i < allSkill.Count; i++)
        {
            if (!allSkill[i].HasUnlocked())
            {
                string name = allSkill[i].GetType().Name;
                for( int j=0; j<itemList.Length; j++)
                {
                    if( itemList[j].ItemClassName == name)
                    {
                        itemList[j].ItemClassName = string.Empty;
                        break;
                    }
                }
            }
        }

        // Gen valid list
        List<ArcadeLevelRewardConf.ItemRewardConf> list = new List<ArcadeLevelRewardConf.ItemRewardConf>();
        for (int i = 0; i < itemList.Length; i++)
        {
            if (!string.IsNullOrEmpty(itemList[i].ItemClassName))
            {
                list.Add(itemList[i]);
            }
        }

        // Gen 2 random 
        int count = 2;
        string[] nameList = new string[count];
        // Each pick is removed from the list, so the two draws never return the same entry.
        // Weights are rebuilt on every pass because indices shift after RemoveAt. Example: with
        // weights {500,300,200}, drawing index 1 leaves {500,200} for the second draw.
        for (int i = 0; i < count; i++)
        {
            int[] weightList = new int[ list.Count ];
            for( int j=0; j<list.Count; j++)
            {
                weightList[j] = list[j].RandomWeight;
            }

            int itemIdx = RandomUtil.RandomIdxUseWeight(weightList);

           nameList[i] = list[itemIdx].ItemClassName;

            list.RemoveAt(itemIdx);
        }
        
        Item[] items = new Item[count];
        for( int i=0; i<nameList.Length; i++)
        {
            items[i] = DevCtrl.GetSkillItemByNameString(nameList[i]);
        }

        return items;
    }
}
