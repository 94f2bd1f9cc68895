/*
 * Holds references to the scene's UI panels and tips and switches screens by closing the others
 * and opening one. Most Enter methods also set the main state to MainMenu, destroy any running
 * gameplay and start the menu music, so they can be used to leave a level. AdaptExit picks the
 * screen to return to from the current gameplay mode, while RefreshAtGameBegin and DispAsGameOver
 * swap in the in-game and game-over panels. ShareMe captures the screen to a temporary PNG and
 * hands it to a native share flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class UICanvas : MonoSingleton<UICanvas> {
  public UIPanelMain PanelMain;
  public UIPanelGamePlay PanelGamePlay;
  public UIPanelGameOver PanelGameOver;
  public UIPanelPause PanelPause;

  public UIPanelChooseItem PanelChooseItem;
  public UIPanelMissionComplete PanelMissionComplete;
  public UIPanelMissions PanelMissions;
  public UIPanelGuardSubMode PanelGuardSubMode;
  public UITipLevelStart TipLevelStart;
  public UITipWaveStart TipWaveStart;
  public UITutorialCtrl TutorialCtrl;
  public UICautionsCtrl CautionsCtrl;
  public UIUnlockTips UnlockTips;
  public UIAchGotTipCtrl AchGotTipCtrl;
  public UIPanelUpgrade PanelUpgrade;
  public UIPanelUnlock PanelUnlock;
  public UIPanelConfig PanelConfig;
  public UIPanelPass PanelPass;
  public UIPanelAchievement PanelAchievement;
  public UIPanelStory PanelStory;
  public UIPanelCredit PanelCredit;
  public UIPanelEndlessLevelComplete PanelEndlessLevelComplete;

  public UITipAlert TipAlert;
  public UIPanel LoadingPanel;

  public Texture2D PCCursor;

  public Text DebugDisp;

  public RateCtrl RateC;
  public UIForceReplaceTip ForceReplaceTip;

  public PowerPurchaseCtrl PowerPurchaseCtrl;
  public GamePurchaseCtrl GamePurchaseCtrl;

  public bool IsGifRedord = false;


  public void Start() {
  }

  /// <summary>
  /// Besides the panels, this also closes all tutorial overlays and the loading panel.
  /// </summary>
  public void EnterMainPanel() {
    this.PanelMain.OpenPanel();

    this.PanelMissions.ClosePanel();
    this.PanelGamePlay.ClosePanel();
    this.PanelGameOver.ClosePanel();
    this.PanelMissionComplete.ClosePanel();
    this.PanelPause.ClosePanel();
    this.PanelGuardSubMode.ClosePanel();
    this.PanelUpgrade.ClosePanel();
    this.PanelConfig.ClosePanel();
    this.PanelPass.ClosePanel();
    this.PanelAchievement.ClosePanel();

    this.PanelUnlock.ClosePanel();
    this.PanelCredit.ClosePanel();

    this.TutorialCtrl.CloseAll();

    this.LoadingPanel.ClosePanel();

    // Leaving gameplay: state goes to MainMenu, the current gameplay is destroyed and menu music
    // replaces level music.
    MonoSingleton<GameMainCtrl>.Instance.MainState = GameMainCtrl.EMainState.MainMenu;
    MonoSingleton<GamePlayCtrl>.Instance.DestroyCurrentGamePlay();
    MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("MainMenu");
  }

  public void EnterMissionPanel() {
    this.PanelMain.ClosePanel();
    this.PanelMissions.OpenPanel();

    this.PanelGamePlay.ClosePanel();
    this.PanelGameOver.ClosePanel();
    this.PanelMissionComplete.ClosePanel();
    this.PanelPause.ClosePanel();
    this.PanelGuardSubMode.ClosePanel();
    this.PanelUpgrade.ClosePanel();
    this.PanelPass.ClosePanel();
    this.PanelAchievement.ClosePanel();
    this.PanelCredit.ClosePanel();

    this.PanelUnlock.ClosePanel();

    MonoSingleton<GameMainCtrl>.Instance.MainState = GameMainCtrl.EMainState.MainMenu;
    MonoSingleton<GamePlayCtrl>.Instance.DestroyCurrentGamePlay();
    MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("MainMenu");
  }

  /// <summary>
  /// Players with a PassTutorialCnt above 0 get the sub-mode panel, optionally switched to the
  /// arcade option list or the endless view. At 0 the panel starts the tutorial instead, with no
  /// other panel closed and gameplay left running.
  /// </summary>
  public void EnterGuardSubModePanel(bool goAracadeMode = false, bool goEndlessMode = false) {
    if (GameStatistic.GetStatNumber(GameStatistic.EItem.PassTutorialCnt) > 0) {
      this.PanelMain.ClosePanel();
      this.PanelMissions.ClosePanel();
      this.PanelGamePlay.ClosePanel();
      this.PanelGameOver.ClosePanel();
      this.PanelMissionComplete.ClosePanel();
      this.PanelPause.ClosePanel();
      this.PanelUpgrade.ClosePanel();
      this.PanelPass.ClosePanel();
      this.PanelAchievement.ClosePanel();
      this.PanelCredit.ClosePanel();
      this.PanelUnlock.ClosePanel();
      this.PanelCredit.ClosePanel();
      this.LoadingPanel.ClosePanel();

      this.PanelGuardSubMode.OpenPanel();
      // If both flags are true, ShowEndlessMode runs after the arcade view and has the last say.
      if (goAracadeMode) {
        this.PanelGuardSubMode.ShowAsDefenseOptionSelect();
      }
      if (goEndlessMode) {
        this.PanelGuardSubMode.ShowEndlessMode();
      }

      MonoSingleton<GameMainCtrl>.Instance.MainState = GameMainCtrl.EMainState.MainMenu;
      MonoSingleton<GamePlayCtrl>.Instance.DestroyCurrentGamePlay();
      MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("MainMenu");
    } else {
      this.PanelGuardSubMode.StartAsTutorial();
    }
  }

  public void EnterUpgradePanel() {
    this.PanelMain.ClosePanel();
    this.PanelMissions.ClosePanel();
    this.PanelGamePlay.ClosePanel();
    this.PanelGameOver.ClosePanel();
    this.PanelMissionComplete.ClosePanel();
    this.PanelPause.ClosePanel();
    this.PanelGuardSubMode.ClosePanel();
    this.PanelPass.ClosePanel();
    this.PanelAchievement.ClosePanel();
    this.PanelCredit.ClosePanel();
    this.PanelUnlock.ClosePanel();

    this.PanelUpgrade.OpenPanel();

    MonoSingleton<GameMainCtrl>.Instance.MainState = GameMainCtrl.EMainState.MainMenu;
    MonoSingleton<GamePlayCtrl>.Instance.DestroyCurrentGamePlay();
    MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("MainMenu");
  }

  public void EnterUnlockPanel() {
    this.PanelMain.ClosePanel();
    this.PanelMissions.ClosePanel();
    this.PanelGamePlay.ClosePanel();
    this.PanelGameOver.ClosePanel();
    this.PanelMissionComplete.ClosePanel();
    this.PanelPause.ClosePanel();
    this.PanelGuardSubMode.ClosePanel();
    this.PanelPass.ClosePanel();
    this.PanelAchievement.ClosePanel();
    this.PanelCredit.ClosePanel();
    this.PanelUpgrade.ClosePanel();

    this.PanelUnlock.OpenPanel();

    MonoSingleton<GameMainCtrl>.Instance.MainState = GameMainCtrl.EMainState.MainMenu;
    MonoSingleton<GamePlayCtrl>.Instance.DestroyCurrentGamePlay();
    MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("MainMenu");
  }

  public void EnterResearch() {
    this.EnterUnlockPanel();
  }

  public void EnterConfigPanel() {
    Debug.Log("EnterConfigPanel");
    this.PanelMain.ClosePanel();
    this.PanelMissions.ClosePanel();
    this.PanelGamePlay.ClosePanel();
    this.PanelGameOver.ClosePanel();
    this.PanelMissionComplete.ClosePanel();
    this.PanelPause.ClosePanel();
    this.PanelGuardSubMode.ClosePanel();
    this.PanelUpgrade.ClosePanel();
    this.PanelPass.ClosePanel();
    this.PanelAchievement.ClosePanel();
    this.PanelUnlock.ClosePanel();
    this.PanelCredit.ClosePanel();

    this.PanelConfig.OpenPanel();

    MonoSingleton<GameMainCtrl>.Instance.MainState = GameMainCtrl.EMainState.MainMenu;
    MonoSingleton<GamePlayCtrl>.Instance.DestroyCurrentGamePlay();
    MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("MainMenu");
  }

  /// <summary>
  /// Only swaps panels: main state, gameplay and music are left as they were.
  /// </summary>
  public void EnterAchievementPanel() {
    this.PanelMain.ClosePanel();
    this.PanelMissions.ClosePanel();
    this.PanelGamePlay.ClosePanel();
    this.PanelGameOver.ClosePanel();
    this.PanelMissionComplete.ClosePanel();
    this.PanelPause.ClosePanel();
    this.PanelGuardSubMode.ClosePanel();
    this.PanelUpgrade.ClosePanel();
    this.PanelPass.ClosePanel();
    this.PanelConfig.ClosePanel();
    this.PanelCredit.ClosePanel();
    this.PanelUnlock.ClosePanel();

    this.PanelAchievement.OpenPanel();
  }

  /// <summary>
  /// A tutorial arcade run exits to the main menu, other arcade runs to the arcade option list,
  /// endless to the endless view, and any other mode to the plain sub-mode panel.
  /// </summary>
  public void AdaptExit() {
    if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade) {
      if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.IsTutorial) {
        this.EnterMainPanel();
      } else {
        this.EnterGuardSubModePanel(true);
      }
    } else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless) {
      this.EnterGuardSubModePanel(false, true);
    } else {
      this.EnterGuardSubModePanel();
    }
  }

  /// <summary>
  /// When Dev.LastLevelArcadeItemChoose is set, the item-choice and endless-level-complete panels
  /// are left as they are, so one already open stays over the new level.
  /// </summary>
  public void RefreshAtGameBegin() {
    this.PanelMain.ClosePanel();
    this.PanelMissions.ClosePanel();
    this.PanelGameOver.ClosePanel();

    if (!MonoSingleton<GamePlayCtrl>.Instance.Dev.LastLevelArcadeItemChoose) {
      this.PanelChooseItem.ClosePanel();
      this.PanelEndlessLevelComplete.ClosePanel();
    }
    this.PanelMissionComplete.ClosePanel();
    this.PanelPause.ClosePanel();
    this.PanelGuardSubMode.ClosePanel();
    this.PanelUpgrade.ClosePanel();
    this.PanelCredit.ClosePanel();
    this.PanelConfig.ClosePanel();

    this.PanelGamePlay.OpenPanel();//打开本体
    this.PanelGamePlay.RefreshPanel();//刷新本体
    this.PanelGamePlay.RefreshHPAsGameStart();//游戏开始时候 刷新防守塔
    this.PanelGamePlay.RefreshLevelNumber();
  }

  /// <summary>
  /// Opens and refreshes the game-over panel after closing the in-game ones; gameplay itself is not
  /// destroyed here.
  /// </summary>
  public void DispAsGameOver() {
    this.PanelMain.ClosePanel();
    this.PanelGamePlay.ClosePanel();
    this.PanelChooseItem.ClosePanel();
    this.PanelEndlessLevelComplete.ClosePanel();
    this.PanelMissionComplete.ClosePanel();
    this.PanelPause.ClosePanel();
    this.PanelGuardSubMode.ClosePanel();
    this.PanelUpgrade.ClosePanel();
    this.PanelCredit.ClosePanel();
    this.PanelConfig.ClosePanel();

    this.PanelGameOver.OpenPanel();
    this.PanelGameOver.RefreshPanel();
  }

  public void ShowForceReplaceTip() {
    this.ForceReplaceTip.ShowAndDoReplace();
  }

  public void ShareMe() {
    StartCoroutine(TakeSSAndShare());
  }

  /// <summary>
  /// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen. The fixed
  /// file name means each share overwrites the last, and the texture is destroyed once its PNG
  /// bytes are written, since only the file is shared.
  /// </summary>
  IEnumerator TakeSSAndShare() {
    yield return new WaitForEndOfFrame();

    Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
    ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
    ss.Apply();

    string filePath = System.IO.Path.Combine(Application.temporaryCachePath, "DarkZoneDefense_share.png");
    System.IO.File.WriteAllBytes(filePath, ss.EncodeToPNG());
    Destroy(ss);

    // The builder attaches the saved file with localized subject and text before Share starts the
    // platform flow.
    new NativeShare()
    .AddFile(filePath)
    .SetSubject(JsonLocalization.GetLanText("panel_share_name")).SetText(JsonLocalization.GetLanText("panel_share_text"))
    .Share();
  }

  /// <summary>
  /// Opens the store listing through Application.OpenURL using an Android store scheme.
  /// </summary>
  public void RateMyApp() {
    string url = "market://details?id=studio.QuadaVik.DarkZoneDefense";
    Application.OpenURL(url);
  }
}
