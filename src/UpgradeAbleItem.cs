using UnityEngine;

/// <summary>
/// Skill or ability item with a state kept between runs: unlocked with stars, switched on or off
/// for the reward pools, upgraded level by level, and marked new from its unlock until first picked.
/// </summary>
public class UpgradeAbleItem : Item
{
    public UpgradeAbleItem() {
    }

    /// <summary>
    /// A price of 0 or less means the item is free from the start.
    /// </summary>
    public virtual bool HasUnlocked() {
        if (GetUnlockPrice() <= 0)
        {
            return true;
        }
        return PlayerPrefs.GetInt(GameDef.SAVE_LOCKV2_PREFIX + GetType().Name, 0) == 1;
    }

    public virtual void SetUnlocked() {
        string name = GetType().Name;
        PlayerPrefs.SetString(GameDef.SAVE_LOCK_PREFIX + name, "unlocked");
        PlayerPrefs.SetInt(GameDef.SAVE_LOCKV2_PREFIX + name, 1);
        PlayerPrefs.SetInt(GameDef.SAVE_UNLOCK_CNT, PlayerPrefs.GetInt(GameDef.SAVE_UNLOCK_CNT, 0) + 1);
        // 新解锁的道具在奖励池中权重更高，直到第一次被选中
        PlayerPrefs.SetInt(GameDef.SAVE_NEWUNLOCK_PREFIX + name, 1);
    }

    public virtual int GetUnlockPrice() {
        return 300;
    }

    public virtual bool IsEnabled() {
        return PlayerPrefs.GetInt(GameDef.SAVE_ENABLE_PREFIX + GetType().Name, 1) == 1;
    }

    public virtual void SetEnabled(bool enable) {
        PlayerPrefs.SetInt(GameDef.SAVE_ENABLE_PREFIX + GetType().Name, enable ? 1 : 0);
    }

    /// <summary>
    /// Level 1 is the item as bought, not upgraded yet.
    /// </summary>
    public virtual int GetUpLevel() {
        return PlayerPrefs.GetInt(GetUpLevelKey(), 1);
    }

    public virtual int GetMaxLevel() {
        return 5;
    }

    public virtual bool HasLevelMax() {
        return GetUpLevel() >= GetMaxLevel();
    }

    /// <summary>
    /// Each level costs more than the last: 200 stars from level 1 to 2, 400 from 2 to 3, and so on.
    /// </summary>
    public virtual int GetUpgradePrice() {
        return GetUpLevel() * 200;
    }

    public virtual void Upgrade() {
        PlayerPrefs.SetInt(GetUpLevelKey(), GetUpLevel() + 1);
    }

    public virtual string GetUpLevelKey() {
        return GameDef.SAVE_UP_PREFIX + GetType().Name;
    }

    public virtual string GetUpgradeDesc() {
        return string.Empty;
    }

    public virtual string GetLocalizedGetUpgradeDesc() {
        return JsonLocalization.GetLanText(GetUpgradeDesc());
    }

    /// <summary>
    /// 游戏开始时执行，把升级等级写入场景中的技能或能力
    /// </summary>
    public virtual void RunUpgradedEffect() {
    }

    public void CheckAndSetNotNewUnlocked() {
        PlayerPrefs.SetInt(GameDef.SAVE_NEWUNLOCK_PREFIX + GetType().Name, 0);
    }

    public static bool IsNewUnlockedItem(string itemClassName) {
        return PlayerPrefs.GetInt(GameDef.SAVE_NEWUNLOCK_PREFIX + itemClassName, 0) == 1;
    }
}
