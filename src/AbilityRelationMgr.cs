/*
 * Keeps a static table of ability upgrade chains: each family key such as "MaxHP" maps to its
 * level names in order, Lv1 first. Init fills the table once, guarded by _hasInit.
 * GetAllFirstLvItem calls Init itself, but the next-level and first-level lookups read AbilityDict
 * directly, so Init must have run before them. Ability names carry the prefix "Ability" and item
 * names the prefix "AI", and the methods convert between the two by string replacement.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityRelationMgr
{
    /// <summary>
    /// Maps a family key to its ordered level names and stays null until Init runs. List position
    /// is the level order, so the last entry has no next level and a single-entry family never
    /// upgrades.
    /// </summary>
    public static Dictionary<string, List<string>> AbilityDict;

    /// <summary>
    /// Builds all 20 families in one pass; later calls return at once because _hasInit is set only
    /// after the final Add. Dictionary.Add throws on a repeated key, so each family key may appear
    /// only once.
    /// </summary>
    public static void Init()
    {
        if(_hasInit)
        {
            return;
        }

        // Each key must equal its entries with "Ability" and the LvN suffix removed, because the
        // next-level lookups rebuild the key that way; for example, "AbilityCriticalLv2" gives
        // "Critical".
        AbilityDict = new Dictionary<string, List<string>>();
        List<string> listAICenterLight = new List<string>();
        listAICenterLight.Add("AbilityCenterLightLv1");
        AbilityDict.Add("CenterLight", listAICenterLight);

        List<string> listAICritical = new List<string>();
        listAICritical.Add("AbilityCriticalLv1");
        listAICritical.Add("AbilityCriticalLv2");
        listAICritical.Add("AbilityCriticalLv3");
        AbilityDict.Add("Critical", listAICritical);

        List<string> listAIDefenseBall = new List<string>();
        listAIDefenseBall.Add("AbilityDefenseBallLv1");
        listAIDefenseBall.Add("AbilityDefenseBallLv2");
        listAIDefenseBall.Add("AbilityDefenseBallLv3");
        AbilityDict.Add("DefenseBall", listAIDefenseBall);

        List<string> listAIMaxHP = new List<string>();
        listAIMaxHP.Add("AbilityMaxHPLv1");
        listAIMaxHP.Add("AbilityMaxHPLv2");
        listAIMaxHP.Add("AbilityMaxHPLv3");
        AbilityDict.Add("MaxHP", listAIMaxHP);

        List<string> listAISkillCD = new List<string>();
        listAISkillCD.Add("AbilitySkillCDLv1");
        listAISkillCD.Add("AbilitySkillCDLv2");
        AbilityDict.Add("SkillCD", listAISkillCD);

        List<string> listAIVision = new List<string>();
        listAIVision.Add("AbilityVisionLv1");
        listAIVision.Add("AbilityVisionLv2");
        AbilityDict.Add("Vision", listAIVision);

        List<string> listAISilverBulletLv1 = new List<string>();
        listAISilverBulletLv1.Add("AbilitySilverBulletLv1");
        AbilityDict.Add("SilverBullet", listAISilverBulletLv1);

        List<string> listAIWaveRestoreLv1 = new List<string>();
        listAIWaveRestoreLv1.Add("AbilityWaveRestoreLv1");
        listAIWaveRestoreLv1.Add("AbilityWaveRestoreLv2");
        AbilityDict.Add("WaveRestore", listAIWaveRestoreLv1);

        List<string> listAIMachineGunCmpntLv1 = new List<string>();
        listAIMachineGunCmpntLv1.Add("AbilityMachinegunCmpntLv1");
        AbilityDict.Add("MachinegunCmpnt", listAIMachineGunCmpntLv1);

        List<string> listAIFlareShockLv1 = new List<string>();
        listAIFlareShockLv1.Add("AbilityFlareShockLv1");
        AbilityDict.Add("FlareShock", listAIFlareShockLv1);

        List<string> listAIBackLightDamageLv1 = new List<string>();
        listAIBackLightDamageLv1.Add("AbilityBackLightDamageLv1");
        AbilityDict.Add("BackLightDamage", listAIBackLightDamageLv1);

        List<string> listAIMoneyLv1 = new List<string>();
        listAIMoneyLv1.Add("AbilityMoneyLv1");
        listAIMoneyLv1.Add("AbilityMoneyLv2");
        AbilityDict.Add("Money", listAIMoneyLv1);

        List<string> listAITriCrossbowLv1 = new List<string>();
        listAITriCrossbowLv1.Add("AbilityTriCrossbowLv1");
        AbilityDict.Add("TriCrossbow", listAITriCrossbowLv1);

        List<string> listAIMilkLv1 = new List<string>();
        listAIMilkLv1.Add("AbilityMilkLv1");
        AbilityDict.Add("Milk", listAIMilkLv1);

        List<string> listAITrapMaster = new List<string>();
        listAITrapMaster.Add("AbilityTrapMasterLv1");
        AbilityDict.Add("TrapMaster", listAITrapMaster);

        List<string> listTriBlade = new List<string>();
        listTriBlade.Add("AbilityTriBladeLv1");
        AbilityDict.Add("TriBlade", listTriBlade);

        List<string> listAIGunFireLv1 = new List<string>();
        listAIGunFireLv1.Add("AbilityGunFireLv1");
        AbilityDict.Add("GunFire", listAIGunFireLv1);

        List<string> listAIShadowAiamLv1 = new List<string>();
        listAIShadowAiamLv1.Add("AbilityShadowAutoAimLv1");
        AbilityDict.Add("ShadowAutoAim", listAIShadowAiamLv1);

        List<string> listAIAutoProtectLv1 = new List<string>();
        listAIAutoProtectLv1.Add("AbilityAutoProtectLv1");
        listAIAutoProtectLv1.Add("AbilityAutoProtectLv2");
        AbilityDict.Add("AutoProtect", listAIAutoProtectLv1);

        List<string> listAILightningStrikeLv1 = new List<string>();
        listAILightningStrikeLv1.Add("AbilityLightningStrikeLv1");
        listAILightningStrikeLv1.Add("AbilityLightningStrikeLv2");
        listAILightningStrikeLv1.Add("AbilityLightningStrikeLv3");
        AbilityDict.Add("LightningStrike", listAILightningStrikeLv1);

        _hasInit = true;
    }

    private static bool _hasInit = false;

    /// <summary>
    /// Returns one item per family for its first level. For key "Critical", the first entry
    /// "AbilityCriticalLv1" becomes "AICriticalLv1", which DevCtrl.GetAbilityItemByNameString
    /// resolves. A null result is skipped, so the list can hold fewer items than there are
    /// families.
    /// </summary>
    public static List<AbilityItem> GetAllFirstLvItem()
    {
        Init();
        List<AbilityItem> items = new List<AbilityItem>();
        List<string> keys = new List<string>(AbilityDict.Keys);
        for(int i = 0; i < AbilityDict.Count; i++)
        {
            string name = GetFirstLvNameByAbilityName(keys[i]);
            AbilityItem itemNew = DevCtrl.GetAbilityItemByNameString(name.Replace("Ability", "AI"));
            if(itemNew != null)
            {
                items.Add(itemNew);
            }
        }
        return items;
    }

    /// <summary>
    /// Returns the next level's item name, or string.Empty when the key is unknown, the name is not
    /// in its chain, or it is the last level. Trace: "AICriticalLv1" becomes "CriticalLv1", which
    /// gives key "Critical" and ability name "AbilityCriticalLv1". That name is found at index 0,
    /// so the result is "AICriticalLv2".
    /// </summary>
    public static string GetNextLvItemNameByItemName(string itemName)
    {
        string nextAIName = string.Empty;
        // Every "AI" in the name is removed, not just the prefix; the current family keys contain
        // no capital "AI", so only the prefix is affected.
        itemName = itemName.Replace("AI", string.Empty);
        string key = itemName;
        string abilityName = "Ability" + itemName;
        // Strips Lv1 to Lv5 to recover the family key; the chains in the table reach at most Lv3.
        for(int i = 0; i < 5; i++)
        {
            key = key.Replace("Lv" + (i + 1), string.Empty);
        }
        if (AbilityDict.ContainsKey(key))
        {
            List<string> levelNames = AbilityDict[key];
            for (int i = 0; i < levelNames.Count; i++)
            {
                // The bound check keeps i + 1 inside the list; on the last level nothing breaks
                // the loop and the result stays empty.
                if (levelNames[i] == abilityName && i < levelNames.Count - 1)
                {
                    nextAIName = levelNames[i + 1];
                    nextAIName = nextAIName.Replace("Ability", "AI");
                    break;
                }
            }
        }
        return nextAIName;
    }

    /// <summary>
    /// Does the same lookup for ability names and returns the next "Ability"-prefixed name or
    /// string.Empty. For example, "AbilityMoneyLv2" gives key "Money" and sits at index 1, the
    /// last, so the result is empty.
    /// </summary>
    public static string GetNextLvNameByAbilityName(string abilityName)
    {
        string nextName = string.Empty;
        string key = abilityName.Replace("Ability", string.Empty);
        for (int i = 0; i < 5; i++)
        {
            key = key.Replace("Lv" + (i + 1), string.Empty);
        }
        if (AbilityDict.ContainsKey(key))
        {
            List<string> levelNames = AbilityDict[key];
            for (int i = 0; i < levelNames.Count; i++)
            {
                if (levelNames[i] == abilityName)
                {
                    if(i < levelNames.Count - 1)
                    {
                        nextName = levelNames[i + 1];
                    }

                    break;
                }
            }
        }
        return nextName;
    }

    /// <summary>
    /// Expects a family key such as "MaxHP", not an ability name, and returns that chain's first
    /// entry; an unknown key gives null. Every list built by Init has at least one entry, so index
    /// 0 exists.
    /// </summary>
    public static string GetFirstLvNameByAbilityName(string abilityName)
    {
        if (AbilityDict.ContainsKey(abilityName))
        {
            return AbilityDict[abilityName][0];
        }
        return null;
    }
}
