/*
 * End-of-run panel whose opening destroys the current gameplay. The Show methods choose what goes
 * with it: the tutorial objects alone, or, for normal and hard finishes, the matching end story
 * plus the in-game credits.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelPass : UIPanel
{
    public GameObject TutorialThings;

    public override void OpenPanel()
    {
        base.OpenPanel();
        GamePlayCtrl.Instance.DestroyCurrentGamePlay();
    }

    public void ShowAsTutorailFinish()
    {
        this.TutorialThings.SetActive(true);
    }

    public void ShowAsNormalFinish()
    {
        this.TutorialThings.SetActive(false);
        UICanvas.Instance.PanelStory.OpenPanel();
        UICanvas.Instance.PanelStory.ShowNormalEndStory();

        UICanvas.Instance.PanelCredit.OpenInGameEnd();
    }

    public void ShowAsHardFinish()
    {
        this.TutorialThings.SetActive(false);
        UICanvas.Instance.PanelStory.OpenPanel();
        UICanvas.Instance.PanelStory.ShowHardEndStory();

        UICanvas.Instance.PanelCredit.OpenInGameEnd();
    }
}
