/*
 * Fills an achieved-achievement row from an achievement, writing name and description into both
 * the phone and common layouts but activating only the phone one. It keeps the achievement so its
 * share action can open the panel's showcase for it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIAchGotItem : MonoBehaviour
{
    public Image Icon;
    // for Phone layout
    public Text Name1;
    public Text Desc1;
    // for Comm layout
    public Text Name2;
    public Text Desc2;

    public GameObject PhoneGO;
    public GameObject CommGO;

    public GameAchievementBase AchItem;

    public void ShowAsGotAch(GameAchievementBase item)
    {
        AchItem = item;
        Icon.sprite = Resources.Load<Sprite>(item.GetIconPath());
        Icon.color = item.GetIconColor();
        Name1.text = item.GetAchLocalDispName();
        Desc1.text = item.GetAchLocalDesc();
        Name2.text = item.GetAchLocalDispName();
        Desc2.text = item.GetAchLocalDesc();

        PhoneGO.SetActive(true);
        CommGO.SetActive(false);
    }

    public void OpenSharePanel()
    {
        MonoSingleton<UICanvas>.Instance.PanelAchievement.OpenAchShow(AchItem);
    }
}
