/*
 * Thin helpers over UnityEngine.Random for coin flips, bounded indices, weighted picks and
 * in-place shuffling.
 */
using UnityEngine;

public class RandomUtil  {

	public static bool RandomBool()
	{
		// Integer Range excludes its upper bound, so this returns 0 or 1 with equal odds.
		if (Random.Range (0, 2) == 0)
			return true;
		return false;
	}

    /// <summary>
    /// 0 ~ max
    /// </summary>
    /// <param name="max">max</param>
    /// <param name="includeMax">是否包含最大值</param>
    public static int RandomIdx(int max, bool includeMax=false)
    {
        int wMax = max;
        if (includeMax)
        {
            wMax++;
        }
        // A non-positive range returns 0 without calling Random.Range, so RandomIdx(0) gives 0.
        if(wMax <= 0)
        {
            return 0;
        }

        return Random.Range(0, wMax);
    }

    /// <summary>
    /// 根据指定权重的列表返回一个随机索引。数组中每位的值代表相应索引对应的权重。
    /// 如：weights = [1,3], 则返回1的可能性是返回0的可能性的3倍
    /// </summary>
    public static int RandomIdxUseWeight(int[] weights)
    {
        if (weights == null || weights.Length == 0)
        {
            return -1;
        }

        int totalWeight = 0;
        for(int i = 0; i < weights.Length; i++)
        {
            totalWeight += weights[i];
        }

        // With weights [1,3], a point of 2.5 passes index 0, drops to 1.5 and lands on index 1;
        // Random.value can be 1, and the final return covers a point equal to the total.
        float chosenWeight = Random.value * totalWeight;

        for(int i = 0; i < weights.Length; i++)
        {
            if(chosenWeight < weights[i])
            {
                return i;
            }
            chosenWeight -= weights[i];
        }

        return weights.Length - 1;
    }

    public static void Shuffle(int[] deck)
    {
        for (int i = 0; i < deck.Length; i++)
        {
            int temp = deck[i];
            // Each position swaps with any index in the whole array, including itself.
            int randomIndex = Random.Range(0, deck.Length);
            deck[i] = deck[randomIndex];
            deck[randomIndex] = temp;
        }
    }
}
