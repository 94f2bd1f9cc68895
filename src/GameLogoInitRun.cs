/*
 * Plays the startup splash and then loads the scene at build index 1. The logo fades in over 0.2
 * s, holds 1 s and fades out over 0.3 s; only then is the loading display shown and the LoadScene
 * coroutine started. Awake also switches the default language to Chinese when the system language
 * is Chinese, and picks the tip shown during loading.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameLogoInitRun : MonoBehaviour
{
    public Image Logo;
    public GameObject LoadingDisp;
    public Slider LoadingSl;
    public Text TxtLoading;

    private AsyncOperation _loadOperation;

    // Use this for initialization
    protected void Awake()
    {
        // Caps the frame rate at 60 for the whole application.
        Application.targetFrameRate = 60;

        //init logo
        Logo.gameObject.SetActive(true);
        LoadingDisp.SetActive(false);

        Logo.color = new Color(1f, 1f, 1f, 0);
        Logo.DOFade(1f, 0.2f)
            .OnComplete(()=> {
                Logo.DOFade(0f, 0.3f).SetDelay(1f)
                    .OnComplete(()=> {
                        LoadingDisp.SetActive(true);
                        // The coroutine is started by name, so this string must match the
                        // LoadScene method.
                        this.StartCoroutine("LoadScene");
                    }
                );
            }
        );

        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            JsonLocalization.DefaultLan = "Chinese";

            // Called before the tip lookups below, so they are made after the default language has
            // changed.
            JsonLocalization.ResetCurrentLan();
            Debug.Log("systemLan is " + SystemLanguage.Chinese);
        }

        int tipCnt = 4;
        string[] rdTips = new string[tipCnt];
        rdTips[0] = JsonLocalization.GetLanText("tip_listen_to_monster");
        rdTips[1] = JsonLocalization.GetLanText("tip_dark_stage");
        rdTips[2] = JsonLocalization.GetLanText("tip_gun_switch");
        rdTips[3] = JsonLocalization.GetLanText("tip_endless_mode");

        int passLvCnt = GameStatistic.GetStatNumber(GameStatistic.EItem.PassNormalCnt);
        // Players who have passed a normal level see only the endless-mode or gun-switch tip;
        // everyone else gets any one of the four.
        if (passLvCnt > 0)
        {
            if (RandomUtil.RandomBool())
            {
                TxtLoading.text = JsonLocalization.GetLanText("tip_endless_mode");
            }
            else
            {
                TxtLoading.text = JsonLocalization.GetLanText("tip_gun_switch");
            }
        }
        else
        {
            TxtLoading.text = rdTips[RandomUtil.RandomIdx(tipCnt)];
        }
    }

    public void StartLoading()
    {
        // Loads the same scene synchronously, apart from the coroutine path that drives the
        // slider.
        SceneManager.LoadScene(1);
    }

    private IEnumerator LoadScene()
    {
        _loadOperation = SceneManager.LoadSceneAsync(1);
        while (!_loadOperation.isDone)
        {
            Debug.Log("load progress:" + _loadOperation.progress);

            //滑竿最后一段进度比较长
            float dispAddition = 0f;
            // Adds 0.1 once progress passes 0.8, e.g. 0.85 shows as 0.95 on the slider.
            if (_loadOperation.progress > 0.8f)
            {
                dispAddition = 0.1f;
            }

            LoadingSl.value = _loadOperation.progress + dispAddition;

            yield return null;
        }
    }
}
