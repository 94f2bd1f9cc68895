#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;
#endif

public class UIPanelConfig : UIPanel
{
    public GameObject BaseThings;
    public GameObject LanguagePanel;
    public Text VersionTxt;
    public Text ScreenInfo;

    protected void Start()
    {
        VersionTxt.text = Application.version;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (ADUtil.IsUsingAD())
        {
            ADUtil.Instance.ShowBannerAD();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (ADUtil.IsUsingAD())
        {
            ADUtil.Instance.HideBannerAD();
        }
    }

    public void LanguageChanged(int idx)
    {
        if (idx == 0)
        {
            JsonLocalization.SetUseLan("English");
        }
        else if (idx == 1)
        {
            JsonLocalization.SetUseLan("Chinese");
        }
    }

    public void OpenLanguageSelect()
    {
        BaseThings.SetActive(false);
        LanguagePanel.SetActive(true);
    }

    public void SetLanguage(string lanKey)
    {
        JsonLocalization.SetUseLan(lanKey);

        LanguagePanel.SetActive(false);
        BaseThings.SetActive(true);
    }

    public void OpenCredit()
    {
        UICanvas.Instance.PanelCredit.OpenInOptions();
    }

    public void DispScreenInfo()
    {
        float xInch = Screen.width / Screen.dpi;
        float yInch = Screen.height / Screen.dpi;

        float size = Mathf.Sqrt(Mathf.Pow(xInch, 2) + Mathf.Pow(yInch, 2));

        ScreenInfo.gameObject.SetActive(true);
        ScreenInfo.text = Screen.width + "x" + Screen.height + ", DPI " + Screen.dpi + ", " + size + " Inch";
    }
}
