/*
 * Runs the in-game HUD panel. Start polls every 0.2 s to close the loading panel, and on tablets
 * it swaps the button and forbidden-UI references for the tablet ones before refreshing. OnEnable
 * resets the touch areas, hides the HP and side markers during GIF recording, and enables player
 * control; the elapsed-seconds text shows only in the Windows editor. Losing focus or pausing sets
 * _isPaused, and Update then opens the pause panel on every frame while the flag stays set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIPanelGamePlay : UIPanel
{
    public HPDisp HPArea;
    public UIMoneyStarDisp MoneyStarDisp;
    public UIOnDamageEffect OnDamageEffect;
    public UIOnCurseEffect OnCurseEffect;
    public FireButton FireBtn;
    public SwitchButton SwitchBtn;
    /// <summary>
    /// On tablets, Start replaces these with TabletSkillBtns, and all refresh methods use whichever
    /// array is current.
    /// </summary>
    public SkillButton[] SkillBtns;
    public Text TxtSecInEditor;
    public GameObject SkillForbiddenUI;
    public UIPanelAbilityList AbilityList;
    public NoTouchGamePlayArea NoTouchArea;
    public GameObject TouchBtnArea;
    public Text LevelNumber;
    public GameObject BanmaGoLeft;
    public GameObject BanmaGoRight;

    /// <summary>
    /// These are the two alternative layouts, and Start makes only the tablet one visible on
    /// tablets.
    /// </summary>
    public GameObject PhoneDispThings;
    public GameObject TabletDispThings;
    public GameObject TabletSkillForbiddenUI;
    public RectTransform TabletTopLeft;
    public RectTransform TabletTopRight;
    public FireButton TabletFireBtn;
    public SwitchButton TabletSwitchBtn;
    public SkillButton[] TabletSkillBtns;

    public GameObject[] FloatJoysticks;
    public GameObject[] FixedJoysticks;

    /// <summary>
    /// This holds Time.time at enable and is the base for the editor seconds text.
    /// </summary>
    protected float _enableTime;

    /// <summary>
    /// Both the focus and pause callbacks write this flag, and the last one to run wins. Only
    /// regaining focus or unpausing clears it.
    /// </summary>
    private bool _isPaused;

    private void OnApplicationFocus(bool hasFocus)
    {
        _isPaused = !hasFocus;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        _isPaused = pauseStatus;
    }

    protected void Update()
    {
        if (_isPaused)
        {
            OpenPausePanel();
        }
    }

    protected void Start()
    {
        // This repeats for as long as the panel exists and closes the loading panel whenever both
        // are active in the hierarchy.
        InvokeRepeating("CheckAndCloseLoadingPanel", 0.0f, 0.2f);
        if (UITabletDispCtrl.IsTablet() == true)
        {
            Debug.Log("Tablet Game Play Panel!!!");
            PhoneDispThings.SetActive(false);
            TabletDispThings.SetActive(true);
            // The references are swapped before RefreshPanel, so the refresh reaches the visible
            // tablet buttons.
            SkillForbiddenUI = TabletSkillForbiddenUI;
            FireBtn = TabletFireBtn;
            SwitchBtn = TabletSwitchBtn;
            SkillBtns = TabletSkillBtns;
            // Square tablets shrink both top corners to 0.8 and move them to x ±180, y 112.
            if(UITabletDispCtrl.IsSquareTablet() == true)
            {
                TabletTopLeft.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                TabletTopRight.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                TabletTopLeft.anchoredPosition = new Vector3(-180.0f, 112.0f, 0.0f);
                TabletTopRight.anchoredPosition = new Vector3(180.0f, 112.0f, 0.0f);
            }
            // Only the tablet path refreshes here; the phone layout keeps the references and state
            // it already had.
            RefreshPanel();
            CheckAndShowDynamicJoysticks();
        }
    }

    protected override void OnEnable()
    {
        TouchBtnArea.SetActive(true);
        NoTouchArea.gameObject.SetActive(false);
        if (MonoSingleton<UICanvas>.Instance.IsGifRedord == true)
        {
            // During GIF recording the HP area and both side markers are hidden before
            // base.OnEnable runs.
            HPArea.gameObject.SetActive(false);
            BanmaGoLeft.SetActive(false);
            BanmaGoRight.SetActive(false);
        }
        base.OnEnable();
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            _enableTime = Time.time;
            TxtSecInEditor.gameObject.SetActive(true);
            InvokeRepeating("UpdateTxtSec", 0.0f, 0.2f);
        }
        else
        {
            TxtSecInEditor.gameObject.SetActive(false);
        }
        MonoSingleton<GamePlayCtrl>.Instance.PlayCtrlAble = true;
        RefreshLevelNumber();
        CheckAndShowDynamicJoysticks();
    }

    protected void CheckAndCloseLoadingPanel()
    {
        if (this.gameObject.activeInHierarchy == true
            && MonoSingleton<UICanvas>.Instance.LoadingPanel.gameObject.activeInHierarchy == true)
        {
            MonoSingleton<UICanvas>.Instance.LoadingPanel.ClosePanel();
        }
    }

    public void RefreshLevelNumber()
    {
        if(MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade)
        {
            // Concatenating with string.Empty turns the level number into text.
            LevelNumber.text = string.Empty + MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber;
        }
        else if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
        {
            LevelNumber.text = string.Empty + MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // This guards against GamePlayCtrl having no instance when the panel is disabled.
        if(MonoSingleton<GamePlayCtrl>.Instance != null)
        {
            MonoSingleton<GamePlayCtrl>.Instance.PlayCtrlAble = false;
        }
    }

    public void UpdateTxtSec()
    {
        // For example, enabled at 12.0 and updated at 15.4, the text shows about 3.4.
        TxtSecInEditor.text = string.Empty + (Time.time - _enableTime);
    }

    public override void RefreshPanel()
    {
        base.RefreshPanel();
        RefreshHPOnDamage();
        MoneyStarDisp.RefreshMoneyToGet();
        for (int i = 0; i < SkillBtns.Length; ++i)
        {
            SkillBtns[i].RefreshIcon();
        }
        RefreshFireAndSwitch();
        // The forbidden-state check runs after the skill and fire buttons have refreshed, and the
        // ability list refreshes last.
        MonoSingleton<GamePlayCtrl>.Instance.Player.CheckAndCancelSkillForbidden();
        AbilityList.RefreshAll();
    }

    public void RefreshHPOnDamage()
    {
        HPArea.Refresh();
    }

    public void RefreshHPAsGameStart()
    {
        HPArea.RefreshOnGameStart();
    }

    public void RefreshFireAndSwitch()
    {
        FireBtn.RefreshButton();
        SwitchBtn.RefreshButton();
    }

    public void RefreshSkills()
    {
        for (int i = 0; i < SkillBtns.Length; ++i)
        {
            SkillBtns[i].RefreshIcon();
        }
    }

    public void OpenPausePanel()
    {
        MonoSingleton<UICanvas>.Instance.PanelPause.OpenPanel();
    }

    public void DoSkillForbidden()
    {
        SkillForbiddenUI.gameObject.SetActive(true);
    }

    public void CancelSkillForbidden()
    {
        SkillForbiddenUI.gameObject.SetActive(false);
    }

    public void StopAllJoyStick()
    {
        // By default GetComponentsInChildren returns only components on active objects, so
        // joysticks under inactive objects keep their current IsCtrlAble.
        Joystick[] joysticks = GetComponentsInChildren<Joystick>();
        if(joysticks != null)
        {
            for(int i = 0; i < joysticks.Length; ++i)
            {
                joysticks[i].IsCtrlAble = false;
            }
        }
    }

    public void ResumeAllJoyStick()
    {
        Joystick[] joysticks = GetComponentsInChildren<Joystick>();
        if (joysticks != null)
        {
            for (int i = 0; i < joysticks.Length; ++i)
            {
                joysticks[i].IsCtrlAble = true;
            }
        }
    }

    public void CheckAndShowDynamicJoysticks()
    {
        // Exactly one joystick set is shown: floating ones when dynamic joysticks are on, and
        // fixed ones otherwise.
        if (ToggleDynamicJoystick.IsUsingDynamicJoystick() == true)
        {
            for (int i = 0; i < FloatJoysticks.Length; ++i)
            {
                FloatJoysticks[i].SetActive(true);
            }
            for (int i = 0; i < FixedJoysticks.Length; ++i)
            {
                FixedJoysticks[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < FloatJoysticks.Length; ++i)
            {
                FloatJoysticks[i].SetActive(false);
            }
            for (int i = 0; i < FixedJoysticks.Length; ++i)
            {
                FixedJoysticks[i].SetActive(true);
            }
        }
    }
}
