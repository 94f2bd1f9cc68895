using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pops a UIAchGotTipItem for each achievement got during play; the item removes itself.
/// </summary>
public class UIAchGotTipCtrl : MonoBehaviour
{
    public UIAchGotTipItem Template;
    public Transform CloneToPut;
    public float TipHeight = 110f;

    protected List<UIAchGotTipItem> _shownTips = new List<UIAchGotTipItem>();

    public void ShowAchGot(GameAchievementBase ach)
    {
        // Tips still on screen are stacked downwards, so several got at once do not cover each other.
        _shownTips.RemoveAll(t => t == null);

        var clone = GameObject.Instantiate(Template.gameObject, CloneToPut);
        clone.SetActive(true);
        var rt = clone.GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y - _shownTips.Count * TipHeight);
        var cloneCtrl = clone.GetComponent<UIAchGotTipItem>();
        cloneCtrl.DispAchievementItem(ach);
        _shownTips.Add(cloneCtrl);
    }
}
