/*
 * Caches the auto-aim setting. The first read loads it from PlayerPrefs, defaulting to 0, and each
 * write saves it and updates the cache.
 */
using UnityEngine;

public class GameGlobalConf
{
     protected static int _autoAim = -1; //当没有初始化时，启动时从内存读取保存的值存到当前值。



    /// <summary>
    /// 自动瞄准开启
    /// 传出值0代表关闭，其他开启
    /// </summary>
    public static int AutoAim
    {
        get { if (_autoAim == -1) { _autoAim = PlayerPrefs.GetInt(GameDef.SAVE_AUTO_AIM, 0); } return _autoAim; }
        set { PlayerPrefs.SetInt(GameDef.SAVE_AUTO_AIM, value); _autoAim = value; }
    }
    
}
