/*
 * Keeps a button disabled under a lock overlay until the player has passed a normal level or
 * played 30 times, re-reading the stats whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessLockCtrl : MonoBehaviour
{
    public Button Btn;

    public GameObject LockGO;

    private bool _isUnlocked;

    public void Start()
    {
        OnEnable();
    }

    public void OnEnable()
    {
        if (GameStatistic.GetStatNumber(GameStatistic.EItem.PassNormalCnt) >= 1 || GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes) >= 30)
        {
            // Only ever set to true here, so once unlocked the button stays unlocked.
            _isUnlocked = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (_isUnlocked)
        {
            Btn.interactable = true;
            // Applied every frame; the activeInHierarchy test skips redundant SetActive calls.
            if(LockGO.activeInHierarchy)
            {
                LockGO.SetActive(false);
            }
        }
        else
        {
            Btn.interactable = false;
            if(!LockGO.activeInHierarchy)
            {
                LockGO.SetActive(true);
            }
        }
    }
}
