/*
 * Holds a one-way flag: TakeAward sets it and HasTokenAward reports it, and nothing in this class
 * clears it again.
 */
using UnityEngine;


// 彩虹牛奶
public class AbilityMilkLv1 : Ability
{
    bool _hasTokenAward = false;
    public string AwardGunItemName = "WIMoonMachete";

    public bool HasTokenAward()
    {
        return _hasTokenAward;
    }
    public void TakeAward()
    {
        _hasTokenAward = true;
    }
}
