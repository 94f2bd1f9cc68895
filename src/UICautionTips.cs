/*
 * Stops the gameplay joysticks while this tip panel is open and resumes them when it closes. It
 * can hide one child and show it after a delay in real seconds, and on close in endless mode it
 * sets the time scale to 1.4 or 1 depending on the faster-time option.
 */
using UnityEngine;
using UnityEngine.UI;

// 关卡过程中的提示
public class UICautionTips : UIPanel
{
    public GameObject DelayToShow;
    public float DelayShowSec = 0f; // > 0表明需要delay

    protected float _toShowDelayTime = -1f;

    //************** UIPanel Method **************
    protected override void OnEnable()
    {
        base.OnEnable();

        MonoSingleton<UICanvas>.Instance.PanelGamePlay.StopAllJoyStick();

        if (DelayToShow != null && DelayShowSec > 0)
        {
            DelayToShow.SetActive(false);
            // Real time since startup keeps counting when the time scale is zero, so the delay
            // still expires.
            _toShowDelayTime = Time.realtimeSinceStartup + DelayShowSec;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        MonoSingleton<UICanvas>.Instance.PanelGamePlay.ResumeAllJoyStick();
        if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
        {
            // TimeFaster
            if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.TimeFaster)
            {
                Time.timeScale = 1.4f;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }
    }

    private void Update()
    {
        if (_toShowDelayTime > 0 && _toShowDelayTime <= Time.realtimeSinceStartup)
        {
            DelayShowThing();
            _toShowDelayTime = -1f;
        }
    }

    public void DelayShowThing()
    {
        DelayToShow.SetActive(true);
    }
}
