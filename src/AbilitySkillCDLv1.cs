/*
 * Exposes a skill cooldown reduction fraction, 0.075 by default, through a virtual getter.
 */
using UnityEngine;

public class AbilitySkillCDLv1 : Ability
{
    public float Percent = 0.075f;

    public virtual float GetCDReducePercent()
    {
        return Percent;
    }
}
