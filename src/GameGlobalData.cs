/*
 * Keeps the player's star balance in PlayerPrefs under GameDef.SAVE_STARS; every get and set of
 * StarAmount goes straight to storage, and a balance never saved reads as 0.
 */
using UnityEngine;

public class GameGlobalData  {

    /// <summary>
    /// 存档的星星数量
    /// </summary>
    public static int StarAmount
    {
        get
        {
            return PlayerPrefs.GetInt(GameDef.SAVE_STARS);
        }
        set
        {
            PlayerPrefs.SetInt(GameDef.SAVE_STARS, value);
        }
    }

    public static void AddStars(int amount)
    {
        StarAmount = StarAmount  + amount;
        Debug.Log("saved star:" + StarAmount + ", addition = " + amount);
    }

    /// <summary>
    /// 消费星星
    /// </summary>
    /// <returns>是否足够，不足不会扣</returns>
    public static bool CostStars(int amount)
    {
        // Deducts only when the balance covers the whole amount, so costing 3 from a balance of 2
        // returns false and leaves 2.
        if (amount <= StarAmount)
        {
            StarAmount -= amount;
            return true;
        }
        else
        {
            return false;
        }
    }
}
