/*
 * Sets up the main menu panel. It picks the wide or normal background by screen aspect, fades in
 * the monster image over 2.5 s, shows SafeBG for 0.6 s and counts an app open. The no-ads button
 * shows only while ads are in use and no-ads has not been bought.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanelMain : UIPanel
{
    public GameObject NormalBG;

    public GameObject WiderBG;

    public Image MonsterImg;

    public GameObject SafeBG;

    public GameObject NoADsBtn;

    public void Start()
    {
        // For example, 2340x1080 gives 2.17 and the wider background, while 1920x1080 gives 1.78
        // and the normal one.
        float rate = (float)Screen.width / (float)Screen.height;

        if (rate > 1.8f)
        {
            NormalBG.SetActive(false);
            WiderBG.SetActive(true);
        }
        else
        {
            NormalBG.SetActive(true);
            WiderBG.SetActive(false);
        }

        MonsterImg.color = new Color(1f, 1f, 1f, 0);
        MonsterImg.DOFade(1f, 2.5f);


        SafeBG.SetActive(true);
        Invoke("StopSafeBG", 0.6f);


        GameStatistic.SaveAddition(GameStatistic.EItem.GameAppOpenCnt, 1);


        //for safe
        NoADsBtn.SetActive(false);

        if (ADUtil.IsUsingAD() && !ADUtil.IsNoAdsPurchased())
        {
            NoADsBtn.SetActive(true);
        }
    }

    protected override void OnEnable()
    {
        if (ADUtil.IsUsingAD() && !ADUtil.IsNoAdsPurchased())
        {
            NoADsBtn.SetActive(true);
        }
        else
        {
            NoADsBtn.SetActive(false);
        }

        base.OnEnable();

        // Each enable of the panel also asks the rating prompt whether to pop up.
        MonoSingleton<UICanvas>.Instance.RateC.CheckAndPopRate();
    }

    public void HideNoAdBtn()
    {
        NoADsBtn.SetActive(false);
    }

    public void StopSafeBG()
    {
        SafeBG.SetActive(false);
    }

    public void OpenMissionPanel()
    {
        MonoSingleton<UICanvas>.Instance.EnterMissionPanel();
    }

    public void OpenSubModePanel()
    {
        MonoSingleton<UICanvas>.Instance.EnterGuardSubModePanel(false, false);
    }
}
