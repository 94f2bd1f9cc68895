using UnityEngine;

/// <summary>
/// 游戏的总控，根据
/// </summary>
public class GameMainCtrl : MonoSingleton<GameMainCtrl>
{

    public enum EMainState {
        StudioLogoShow,
        MainMenu,
        GamePlaying,
    }
    
    /// <summary>
    /// The states are in order 0 logo, 1 main menu and 2 playing.
    /// </summary>
    public EMainState MainState=EMainState.StudioLogoShow; //0 工作室Logo展示，1 主菜单，2 游戏中---选中的gamemode状态也应需要放在这里


    public void Awake() {
        //注意这个脚本是在 AutoCreate.cs中自动创建的 GameMainCtrl.Instance 如果被访问才会自动创建出来 
        ///但是如果在 AutoCreate.cs 中的  OnAfterSceneLoad() 中第一次 GameMainCtrl.Instance  那么才巧妙的 在进场景的时候时变成单例
        ///
        ///在正式游戏的时候如果scene不是从启动场景切换，而是本身是问题场景，那么，只有访问到了脚本才会自动创建出来。在正式场合需要注意
        DontDestroyOnLoad(gameObject);

        Application.targetFrameRate = 60;

        // Only errors and exceptions are formatted; other log types are ignored.
        Application.logMessageReceived += LogCallback;
    }
    
    void Start() {
        JsonLocalization.LoadAndInit();
        // Localization must load before the menu or game shows any text.
        StartMainMenu();
    }
    
    public void StartMainMenu() {
        MainState = EMainState.MainMenu;
        // The menu state lasts only briefly, since StartDemoGame switches to playing right away.
        StartDemoGame();
    }
    
    /// <summary>
    /// 开始游戏，初学者通过方法看逻辑
    /// </summary>
    public void StartDemoGame() {
    
        MainState = EMainState.GamePlaying;
        // The dev mode chooses the start; with no dev mode the game is cleared and the main panel
        // shown while the state stays playing.
        if (GamePlayCtrl.Instance.Dev.DevMode == DevCtrl.EDevMode.ArcadeModeDev)
        {
            GamePlayCtrl.Instance.StartGame(GameDef.EGamePlayMode.Arcade);
        }
        else if (GamePlayCtrl.Instance.Dev.DevMode == DevCtrl.EDevMode.MissionModeDev)
        {
            GamePlayCtrl.Instance.StartGame(GameDef.EGamePlayMode.Mission);
        }
        else if (GamePlayCtrl.Instance.Dev.DevMode == DevCtrl.EDevMode.NoDev)
        {
            GamePlayCtrl.Instance.DestroyCurrentGamePlay();
            UICanvas.Instance.EnterMainPanel();
    
        }
    }
    
    public void LogCallback(string condition, string stackTrace, LogType type)
    {
        var logText = string.Empty;
        switch (type)
        {
            case LogType.Error:
                logText = "[ERROR] condition=" + condition + ", stackTrace=" + stackTrace;
                logText += "\n------------------------------------\n";
                break;
            case LogType.Exception:
                logText = "[EXCEPTION] condition=" + condition + ", stackTrace=" + stackTrace;
                logText += "\n------------------------------------\n";
                break;
        }
        // The built text is not sent anywhere after this.
        if (string.IsNullOrEmpty(logText))
            return;
    }

}
