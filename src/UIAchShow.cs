/*
 * Shows one achievement in a showcase, then takes a screenshot to share after 0.1 seconds and
 * reveals the close button after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIAchShow : MonoBehaviour
{
    public Image Icon;
    public Text Name;
    public Text Desc;
    public GameObject CloseBtn;

    public GameAchievementBase AchItem;

    public void ShowAch(GameAchievementBase item)
    {
        AchItem = item;
        Icon.sprite = Resources.Load<Sprite>(item.GetIconPath());
        Icon.color = item.GetIconColor();
        Name.text = item.GetAchLocalDispName();
        Desc.text = item.GetAchLocalDesc();



        gameObject.SetActive(true);
        CloseBtn.SetActive(false);

        // Invoke calls these methods by name, so renaming either method below without updating
        // these strings stops the calls.
        Invoke("TakeScreenShotAndShare", 0.1f);
        Invoke("ShowCloseBtn", 2f);
    }

    public void TakeScreenShotAndShare()
    {
        MonoSingleton<UICanvas>.Instance.ShareMe();
    }

    public void ShowCloseBtn()
    {
        CloseBtn.SetActive(true);
    }

    /// <summary>
    /// Closing goes through the panel, which also restores the rest of the panel's content.
    /// </summary>
    public void CloseMe()
    {
        MonoSingleton<UICanvas>.Instance.PanelAchievement.CloseAchShow();
    }


}
