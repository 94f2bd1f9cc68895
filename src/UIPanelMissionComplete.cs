/*
 * Mission result panel. Opening it closes the gameplay panel, and OpenAndShow fills in the mission
 * number, earned stars and score stars. The next mission button appears only when another mission
 * exists. NextMission advances the mission counter and starts a new mission game.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIPanelMissionComplete : UIPanel {

    public Text TxtGetStarNumber;
    public Text TxtMissionNumber;

    public TwoStateItemCtrl MissionScoreStarCtrl;

    public GameObject NextMissionBtn;

    protected override void OnEnable()
    {
        base.OnEnable();

        UICanvas.Instance.PanelGamePlay.ClosePanel();
    }

    public void OpenAndShow(int missionNumber, int starNumber, int score)
    {
        TxtMissionNumber.text = JsonLocalization.GetLanText("word_mission") + " " + missionNumber;
        TxtGetStarNumber.text = "+" + starNumber;

        MissionScoreStarCtrl.DispItemsByIntValue(score);

        // Without a following mission the button is hidden, so NextMission cannot be reached from
        // this panel.
        if( MissionModeCtrl.HasNextMission() )
        {
            NextMissionBtn.SetActive(true);
        }else
        {
            NextMissionBtn.SetActive(false);
        }

        OpenPanel();
    }

    public void NextMission()
    {
        MissionModeCtrl.SetToNextMission();

        // For dev
        if (GamePlayCtrl.Instance.Dev.DevMode == DevCtrl.EDevMode.MissionModeDev)
        {
            // In mission dev mode, the dev mission number is kept in step with the advanced
            // mission before the game starts.
            GamePlayCtrl.Instance.Dev.MissionNo = MissionModeCtrl.ToGoMissionNumber;
        }

        GamePlayCtrl.Instance.StartGame(GameDef.EGamePlayMode.Mission);
    }
}
