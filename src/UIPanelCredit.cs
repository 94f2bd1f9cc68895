#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
#endif

public class UIPanelCredit : UIPanel
{
    public enum ECloseToGo
    {
        NoWhere = 0,
        MainMenu = 1,
        Config = 2,
    }
    public RectTransform ScrollTextArea;
    public float ScrollFrom;
    public float ScrollTo;
    public float Duration = 30f;
    public float Delay = 1f;

    public string BGM;

    protected ECloseToGo CloseToGo;

    protected DG.Tweening.Tweener _playingTweener;

    public override void ClosePanel()
    {
        base.ClosePanel();
        if (_playingTweener != null)
        {
            _playingTweener.Kill(false);
        }
    }

    public void ReadyToScroll()
    {
        this.OpenPanel();
        ScrollTextArea.localPosition = new Vector3(0, ScrollFrom, 0);
        Invoke("StartScroll", Delay);
    }

    public void OpenInOptions()
    {
        CloseToGo = ECloseToGo.Config;
        ReadyToScroll();
    }

    public void OpenInGameEnd()
    {
        CloseToGo = ECloseToGo.MainMenu;
        ReadyToScroll();
    }

    public void CheckAndClose()
    {
        if (this.gameObject.activeInHierarchy)
        {

            if (CloseToGo == ECloseToGo.MainMenu)
            {
                UICanvas.Instance.EnterMainPanel();
            }
            else if (CloseToGo == ECloseToGo.Config)
            {
                if (GameMainCtrl.Instance.MainState != GameMainCtrl.EMainState.GamePlaying)
                {
                    UICanvas.Instance.EnterConfigPanel();
                }
            }
        }
    }

    public void StartScroll()
    {
        if (!string.IsNullOrEmpty(BGM))
        {
            GameBGMCtrl.Instance.PlayBGMByName(BGM, true);
        }
        ScrollTextArea.localPosition = new Vector3(0, ScrollFrom, 0);
        _playingTweener = ScrollTextArea.DOAnchorPosY(ScrollTo, Duration).SetEase(Ease.Linear).OnComplete(CheckAndClose);
    }
}
