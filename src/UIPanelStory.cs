/*
 * Plays one of three step lists as a timed sequence of image and localized text, each fading in
 * and advancing every AutoNextDelay of unscaled time. The Show story methods pick the list, reset
 * the index and show the first step, and the panel closes once the list is used up. While enabled
 * it keeps player control off and the time scale at 0 on every frame. On disable it restores
 * control and, after the opening story, starts battle music.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanelStory : UIPanel
{
    public Image BG;
    public Image Img;
    public Text Text;
    public List<StoryStep> BeginStorySteps;
    public List<StoryStep> NormalEndStorySteps;
    public List<StoryStep> HardEndStorySteps;
    public float AutoNextDelay = 5f;

    protected EPlayStory _playStory;
    protected int _playIdx;
    /// <summary>
    /// -1 marks nothing pending; Update compares these times with Time.unscaledTime so they still
    /// fire while timeScale is 0.
    /// </summary>
    protected float _autoGoNextTimeAt = -1f;
    protected float _toPlayBGMTime = -1f;

    public void PlayIntroBGM()
    {
        this._toPlayBGMTime = Time.unscaledTime + 0.1f;
    }

    public void ShowBeginStory()
    {
        this._playStory = EPlayStory.Begin;
        // Starting at -1 makes the increment in ShowNextStep land on step 0.
        this._playIdx = -1;
        this.Img.gameObject.SetActive(false);
        this.ShowNextStep();

        this.PlayIntroBGM();
    }

    public void ShowNormalEndStory()
    {
        this._playStory = EPlayStory.NormalEnd;
        this._playIdx = -1;
        this.Img.gameObject.SetActive(false);
        this.ShowNextStep();

        this.PlayIntroBGM();
    }

    public void ShowHardEndStory()
    {
        this._playStory = EPlayStory.HardEnd;
        this._playIdx = -1;
        this.Img.gameObject.SetActive(false);
        this.ShowNextStep();

        this.PlayIntroBGM();
    }

    public void ShowNextStep()
    {
        List<StoryStep> steps = null;
        if(this._playStory == EPlayStory.Begin)
        {
            steps = this.BeginStorySteps;
        }
        else if(this._playStory == EPlayStory.NormalEnd)
        {
            steps = this.NormalEndStorySteps;
        }
        else if(this._playStory == EPlayStory.HardEnd)
        {
            steps = this.HardEndStorySteps;
        }

        // The next auto-advance is scheduled before the end check. On the last step it is cleared
        // to -1 and the panel closes instead, so an empty list closes at once.
        this._autoGoNextTimeAt = Time.unscaledTime + this.AutoNextDelay;
        if(this._playIdx >= steps.Count - 1)
        {
            this._autoGoNextTimeAt = -1f;
            this.ClosePanel();
            return;
        }

        this._playIdx += 1;
        StoryStep step = steps[this._playIdx];

        if(string.IsNullOrEmpty(step.ImageName) == false)
        {
            // The image starts fully transparent and fades to opaque; SetUpdate(true) runs the
            // DOTween fade on unscaled time so it plays while timeScale is 0.
            this.Img.color = new Color(1f, 1f, 1f, 0f);
            this.Img.gameObject.SetActive(true);
            this.Img.sprite = Resources.Load<Sprite>("Sprites/UI/Story/" + step.ImageName);
            this.Img.SetNativeSize();

            this.Img.DOFade(1f, 1f).SetUpdate(true);
        }

        this.Text.color = new Color(1f, 1f, 1f, 0f);
        this.Text.text = JsonLocalization.GetLanText(step.TxtKey);
        this.Text.DOFade(1f, 1f).SetUpdate(true);
    }

    [Serializable]
    public class StoryStep
    {
        public string ImageName;
        public string TxtKey;
    }

    public enum EPlayStory
    {
        Begin,
        NormalEnd,
        HardEnd
    }

    #region MB
    protected override void OnEnable()
    {
        base.OnEnable();
        GamePlayCtrl.Instance.PlayCtrlAble = false;
        UICanvas.Instance.LoadingPanel.ClosePanel();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if(GamePlayCtrl.Instance != null)
        {
            GamePlayCtrl.Instance.PlayCtrlAble = true;
        }

        // Only the opening story switches to BattleNormal on close; the end stories leave the
        // music as it is.
        if(this._playStory == EPlayStory.Begin)
        {
            GameBGMCtrl.Instance.PlayBGMByName("BattleNormal", true);
        }
    }

    public void Update()
    {
        // Control is switched off again on any frame it is found on, not only in OnEnable.
        if(GamePlayCtrl.Instance.PlayCtrlAble == true)
        {
            GamePlayCtrl.Instance.PlayCtrlAble = false;
        }

        if(this._autoGoNextTimeAt > 0f && this._autoGoNextTimeAt <= Time.unscaledTime)
        {
            this.ShowNextStep();
        }

        if(this._toPlayBGMTime > 0f && this._toPlayBGMTime <= Time.unscaledTime)
        {
            this._toPlayBGMTime = -1f;
            GameBGMCtrl.Instance.PlayBGMByName("Intro", true);
        }

        // The time scale is held at 0 every frame whether or not UseTimeStop is set.
        if(this.gameObject.activeInHierarchy == true && Time.timeScale > 0.1f)
        {
            Time.timeScale = 0f;
        }
    }
    #endregion
}
