/*
 * Holds reward tables for guns, skills and abilities, set in the inspector. Each entry pairs an
 * item class name with a random weight, and Clone returns a new entry carrying both fields.
 */
using System;
using UnityEngine;

public class ArcadeLevelRewardConf : MonoBehaviour
{
    public ItemRewardConf[] Guns;
    public ItemRewardConf[] Skills;
    public ItemRewardConf[] Abilities;

    [Serializable]
    public class ItemRewardConf
    {
        public string ItemClassName;
        public int RandomWeight;

        public ItemRewardConf Clone()
        {
            return new ItemRewardConf()
            {
                ItemClassName = this.ItemClassName,
                RandomWeight = this.RandomWeight
            };
        }
    }
}
