using UnityEngine;

/// <summary>
/// A piece of game content (a difficulty, a panel) that stays locked until the game unlocks it;
/// the flag is saved under the lock's class name.
/// </summary>
public class GameContentLock
{
    public GameContentLock() {
    }

    public virtual bool HasUnlocked() {
        return PlayerPrefs.GetInt(GameDef.SAVE_LOCKV2_PREFIX + GetType().Name, 0) == 1;
    }

    public virtual void SetUnlocked() {
        PlayerPrefs.SetString(GameDef.SAVE_LOCK_PREFIX + GetType().Name, "unlocked");
        PlayerPrefs.SetInt(GameDef.SAVE_LOCKV2_PREFIX + GetType().Name, 1);
    }

    /// <summary>
    /// 未解锁时显示的提示
    /// </summary>
    public virtual string GetUnlockTipLocalLan() {
        return string.Empty;
    }

    /// <summary>
    /// 解锁时显示的提示
    /// </summary>
    public virtual string GetUnlockedTipLocalLan() {
        return string.Empty;
    }
}
