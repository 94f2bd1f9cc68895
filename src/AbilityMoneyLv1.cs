using UnityEngine;

public class AbilityMoneyLv1 : Ability
{
    /// <summary>
    /// Fraction added to gold income: 0.15 means 100 coins become 115.
    /// </summary>
    public float Addition = 0.15f;
    // 小偷的小金库
    // gain 15% more goldcoins

    public float GetAdditionPercent()
    {
        return Addition;
    }
}
