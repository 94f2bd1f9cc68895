#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;
#endif

using System.Reflection;

public class UILockArea : MonoBehaviour {
    public GameObject LockLookGO;
    public Text TxtUnlockTip;

    public string LockName;
    public GameContentLock TheLock;

    public void SetTheLock()
    {
        if (!string.IsNullOrEmpty(LockName))
        {
            try
            {
                string classStr = LockName;
                object classObj = Assembly.GetExecutingAssembly().CreateInstance(classStr);
                TheLock = (GameContentLock)classObj;
            }
            catch
            {
                Debug.LogError("can not get AbilityItem by name:" + LockName);
            }
        }
    }

    public bool HasUnlocked()
    {
        if (TheLock == null)
        {
            SetTheLock();
        }

        if (TheLock == null)
        {
            return false;
        }
        return TheLock.HasUnlocked();
    }

    public void OnEnable()
    {
        if (TheLock == null)
        {
            SetTheLock();
        }

        if (TheLock == null)
        {
            return;
        }

        if (TheLock.HasUnlocked())
        {
            LockLookGO.SetActive(false);
        }
        else
        {
            LockLookGO.SetActive(true);
            TxtUnlockTip.text = TheLock.GetUnlockTipLocalLan();
        }
    }
}
