/*
 * Holds a critical chance in percent and decides per shot whether the roll from RandomUtil falls
 * below it. Subclasses can change the chance by overriding GetCriticalPercent.
 */
using UnityEngine;

public class AbilityCriticalLv1 : Ability 
{
    public int CriticalPercent = 5;

    public virtual int GetCriticalPercent()
    {
        return this.CriticalPercent;
    }

    public virtual bool IsThisShotCritical()
    {
        int rand = RandomUtil.RandomIdx(100, false);
        if (rand < GetCriticalPercent())
        {
            return true;
        }
        return false;
    }
}
