/*
 * Achievement panel: on enable it recounts overall progress, rebuilds both lists and opens the
 * unachieved list, with a banner ad while it is shown if ads are in use. Opening the showcase for
 * one achievement hides the panel's other content until the showcase is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanelAchievement : UIPanel
{
    public UIAchShow AchShow;

    public GameObject PanelThings;
    public Slider TotalProgressSlider;
    public Text TotalProgressTxt;

    public UIAllGotAchListCtrl AllGotAchListCtrl;
    public UIAllNotGotAchListCtrl AllNotGotAchListCtrl;

    protected override void OnEnable()
    {
        base.OnEnable();
        RefreshTotalProgress();
        RefreshAll();
        ShowNotGot();

        if (ADUtil.IsUsingAD())
        {
            MonoSingleton<ADUtil>.Instance.ShowBannerAD();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (ADUtil.IsUsingAD())
        {
            MonoSingleton<ADUtil>.Instance.HideBannerAD();
        }
    }

    public void RefreshTotalProgress()
    {
        var allAch = GameRuntimeAchMgr.GetAllAch();
        int total = allAch.Count;
        int cnt = 0;
        for (int i = 0; i < total; i++)
        {
            if (allAch[i].HasGotAch())
            {
                cnt += 1;
            }
        }

        TotalProgressTxt.text = cnt + " / " + total;
        // For example 12 obtained out of 40 gives "12 / 40" and a slider value of 0.3.
        TotalProgressSlider.value = (float)cnt / (float)total;
    }

    public void RefreshAll()
    {
        // Both lists are rebuilt together, so switching tabs afterwards only toggles which one is
        // active.
        AllGotAchListCtrl.RefreshAll();
        AllNotGotAchListCtrl.RefreshAll();
    }

    public void ShowNotGot()
    {
        AllGotAchListCtrl.gameObject.SetActive(false);
        AllNotGotAchListCtrl.gameObject.SetActive(true);

        // Scrolls the newly shown list back to its top.
        var srol = AllNotGotAchListCtrl.GetComponent<ScrollRect>();
        srol.verticalNormalizedPosition = 1f;
    }

    public void ShowHasGot()
    {
        AllGotAchListCtrl.gameObject.SetActive(true);
        AllNotGotAchListCtrl.gameObject.SetActive(false);

        // Same reset as for the other list, so each tab opens at its top.
        var srol = AllGotAchListCtrl.GetComponent<ScrollRect>();
        srol.verticalNormalizedPosition = 1f;
    }

    public void OpenAchShow(GameAchievementBase item)
    {
        AchShow.ShowAch(item);
        PanelThings.SetActive(false);
    }

    public void CloseAchShow()
    {
        AchShow.gameObject.SetActive(false);
        PanelThings.SetActive(true);
    }
}
