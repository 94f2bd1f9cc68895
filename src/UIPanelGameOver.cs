/*
 * Builds the game-over panel for both Arcade and Endless play. Each time the panel is enabled, it
 * sets the reward multiplier, records arcade death statistics, fills the arcade texts or switches
 * to the endless layout, and shows the multiplied-award buttons when ads are in use. Its last step
 * asks GamePlayCtrl to destroy the current game play, after every read of the run's state.
 * SavedGot and EndlessSavedGot keep the stars earned in the run, so the refresh methods can redraw
 * totals once a multiplied award arrives. The exit and research buttons run an ad check before
 * leaving the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class UIPanelGameOver : UIPanel{
    /// <summary>
    /// 包含关卡的物体，无尽模式需要隐藏
    /// </summary>
	public GameObject ArcadeThings;
	public Text DieAtTxt;
	public Text DiedTimesTxt;
	public Text MoneyAdd;
	public Text MoneyTotal;
	public Image KilledBy;
	public Text DeathTips;
	public GameObject ADProtectBG;//显示在街机模式中复活按钮放大前的那层暗色背景
	public GameObject BtnMultiAward;
	public Text TxtAwardMulti;
	public Text TxtAwardMultiAmt;

	public GameObject BtnEndlessMultiAward;
	public Text TxtEndlessAwardMulti;
	public Text TxtEndlessAwardMultiAmt;

	public GameObject NoAdsVerArea;
	public GameObject AdsVerArea;

	/// <summary>
	/// Upper bound in UI units for the killer portrait's height; taller sprites are scaled down to
	/// it and keep their aspect ratio.
	/// </summary>
	protected float _maxKilledByImgHeight = 180;

	public GameObject EndlessBtnArea;
	/// <summary>
	/// 无尽模式时才显示的内容
	/// </summary>
	public GameObject ArcadeArea;
	public GameObject EndlessArea;
	public Text TxtScoreThis;
	public GameObject TxtNewHighScore;
	public Text TxtScoreBest;
	public Text TxtSubmodeInfo;
	public Text TxtDeadAt;
	public Text TxtDeadAtTimes;
	public Text TxtStarGet;
	public Text TxtStarTotal;
	public GameObject BigTitle;
	public GameObject ResumeFromShareBtn;

    /// <summary>
    /// Stars earned in the arcade run, kept so RefreshAfterMultiAward can show the base amount plus
    /// the extra award.
    /// </summary>
    public int SavedGot = 0;
	public int EndlessSavedGot = 0;

    /// <summary>
    /// Multiplier shown on the award buttons; the extra amount displayed is the earnings times
    /// (AwardMulti - 1).
    /// </summary>
    public int AwardMulti = 0;

    /// <summary>
    /// Unity calls Start once, after the first OnEnable, so the ad button listeners are added only
    /// once however often the panel is shown again.
    /// </summary>
    protected void Start () {
		Debug.Log ("_maxKilledByImgHeight=" + _maxKilledByImgHeight);

		BtnMultiAward.SetActive (false);
		if (ADUtil.IsUsingAD()) {
			NoAdsVerArea.SetActive (false);
			AdsVerArea.SetActive (true);

			BtnMultiAward.SetActive (true);
			BtnEndlessMultiAward.SetActive (true);

			BtnMultiAward.GetComponent<Button> ().onClick.AddListener (MonoSingleton<ADUtil>.Instance.ShowMultiAwardVideoAD);
			BtnEndlessMultiAward.GetComponent<Button> ().onClick.AddListener (MonoSingleton<ADUtil>.Instance.ShowEndlessMultiAwardVideoAD);

		} else {
			NoAdsVerArea.SetActive (true);
			AdsVerArea.SetActive (false);
		}
	}

    protected override void OnEnable()
    {
        base.OnEnable();
        // GenAwardMulti and RefreshDieAtTxt must run before the award texts below, which use
        // AwardMulti and SavedGot; ShowAsEndless sets EndlessSavedGot in the same way.
        GenAwardMulti();
        RunDeathStat();
        RefreshDieAtTxt();

		if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless){
			ShowAsEndless ();
            // Endless mode hides both ad-version areas after ShowAsEndless, and its multiplied
            // award comes through BtnEndlessMultiAward below.
            NoAdsVerArea.SetActive(false);
            AdsVerArea.SetActive(false);
        } else {
			ArcadeArea.SetActive (true);
			EndlessArea.SetActive (false);

			if (ADUtil.IsUsingAD ()) {
				NoAdsVerArea.SetActive (false);
				AdsVerArea.SetActive (true);
				EndlessBtnArea.SetActive (false);
			} else {
				NoAdsVerArea.SetActive (true);
				AdsVerArea.SetActive (false);
				EndlessBtnArea.SetActive (false);
			}
		}

		if (ADUtil.IsUsingAD ()) {
			if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade) {
				BtnMultiAward.SetActive (true);
				TxtAwardMulti.text = "X" + AwardMulti;
				// With 300 stars earned and AwardMulti 2, this shows "X2" and "+300".
				TxtAwardMultiAmt.text = "+" + (SavedGot * (AwardMulti - 1));

				// When the no-ads purchase is present, the multiplied-award ad call is made at
				// once, with no button press.
				if (ADUtil.IsNoAdsPurchased()) {
					MonoSingleton<ADUtil>.Instance.ShowMultiAwardVideoAD ();
				}
			} else if(GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless){
				BtnEndlessMultiAward.SetActive (true);
				TxtEndlessAwardMulti.text = "X" + AwardMulti;
				TxtEndlessAwardMultiAmt.text = "+" + (EndlessSavedGot * (AwardMulti - 1));

				if (ADUtil.IsNoAdsPurchased()) {
					MonoSingleton<ADUtil>.Instance.ShowEndlessMultiAwardVideoAD ();
				}
			}
		}

		// This runs last, after all reads of the finished run's state above.
		GamePlayCtrl.Instance.DestroyCurrentGamePlay ();
    }

    public void RunDeathStat()
    {
		if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade) {
			if (GamePlayCtrl.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal) {
				GamePlayCtrl.Instance.RuntimeStat.AddToCache (GameStatistic.EItem.LevelDeathNLv1 + 
					GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber - 1, 1);
			} else if (GamePlayCtrl.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard) {
				// Enum arithmetic maps the level to its death counter: hard level 3 gives
				// LevelDeathHLv1 + 2, which is LevelDeathHLv3.
				GamePlayCtrl.Instance.RuntimeStat.AddToCache (GameStatistic.EItem.LevelDeathHLv1 + 
					GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber - 1, 1);
			}

			if (GamePlayCtrl.Instance.ArcadeLevelMode != null) {
				// Only the highest money tier reached is counted, so 3500 stars increments
				// GotMoneyOver3000Cnt but not GotMoneyOver2000Cnt.
				if (GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime >= 5000) {
					GamePlayCtrl.Instance.RuntimeStat.AddToCache (GameStatistic.EItem.GotMoneyOver5000Cnt, 1);
				} else if (GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime >= 3000) {
					GamePlayCtrl.Instance.RuntimeStat.AddToCache (GameStatistic.EItem.GotMoneyOver3000Cnt, 1);
				} else if (GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime >= 2000) {
					GamePlayCtrl.Instance.RuntimeStat.AddToCache (GameStatistic.EItem.GotMoneyOver2000Cnt, 1);
				}
			}

			GamePlayCtrl.Instance.RuntimeStat.SaveCaches ();
		} else if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless) {
			
		}
    }

    /// <summary>
    /// 死亡点信息等
    /// </summary>
    public void RefreshDieAtTxt()
    {
        if (DieAtTxt != null)
        {
            if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade)
            {
				// Tutorial overlays are closed before the death info is filled in.
				if (GamePlayCtrl.Instance.ArcadeLevelMode.IsTutorial) {
					MonoSingleton<UICanvas>.Instance.TutorialCtrl.CloseAll ();
				}

                DieAtTxt.gameObject.SetActive(true);
                // 如果该关卡有多个波（意味着有两个中途Boss）则添加上位置
                if (GamePlayCtrl.Instance.ArcadeLevelMode.CurrentLevelCtrl.Waves.Length > 1)
                {
					// CurrentIdx is zero-based, so dying in the second wave of level 4 reads as
					// level 4-2.
					DieAtTxt.text = JsonLocalization.GetLanText("word_level")+" "+GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber + "-" +
						(GamePlayCtrl.Instance.ArcadeLevelMode.CurrentLevelCtrl.CurrentIdx + 1);
                }
                else
                {
					DieAtTxt.text = JsonLocalization.GetLanText("word_level")+" " +GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber;
                }

                int oldStat = 0;
				if (GamePlayCtrl.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Normal) {
					oldStat = GameStatistic.GetStatNumber (GameStatistic.EItem.LevelDeathNLv1 + 
						GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber - 1);
				} else if (GamePlayCtrl.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard) {
					oldStat = GameStatistic.GetStatNumber (GameStatistic.EItem.LevelDeathHLv1 + 
						GamePlayCtrl.Instance.ArcadeLevelMode.LevelNumber - 1);
				}

                // The death count comes from GameStatistic storage and fills the text's {{0}}
                // placeholder.
                DiedTimesTxt.text = JsonLocalization.GetLanText("death_tip_this_level_times", oldStat.ToString());
                
                SavedGot = GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime;
                MoneyAdd.text = "+" + GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime;

                // The total shown adds this run's stars to the saved balance; StarAmount itself is
                // not written here.
                MoneyTotal.text = string.Empty + (GameGlobalData.StarAmount + GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime);

                // 被谁打败
                if (GamePlayCtrl.Instance.Player.KilledBySR != null)
                {
                    KilledBy.gameObject.SetActive(true);
                    KilledBy.sprite = GamePlayCtrl.Instance.Player.KilledBySR.sprite;
                    RectTransform rTs = KilledBy.GetComponent<RectTransform>();
					Debug.Log("GamePlayCtrl.Instance.Player.KilledBySR.bounds.size.y=" + GamePlayCtrl.Instance.Player.KilledBySR.sprite.bounds.size.y * 100);
                    // Bounds are multiplied by 100 before the check: bounds of 2.4 by 3.6 give 240
                    // by 360, which is over the 180 cap, so the image is sized 120 by 180 and
                    // keeps its 2:3 ratio.
                    if (GamePlayCtrl.Instance.Player.KilledBySR.sprite.bounds.size.y * 100 > _maxKilledByImgHeight)
                    {
                        rTs.sizeDelta = new Vector2(
                            (GamePlayCtrl.Instance.Player.KilledBySR.sprite.bounds.size.x * 100) * (_maxKilledByImgHeight / (GamePlayCtrl.Instance.Player.KilledBySR.sprite.bounds.size.y * 100)),
                            _maxKilledByImgHeight);
                    }
                    else
                    {
                        // Smaller sprites keep their scaled bounds, and the Vector3 size converts
                        // to Vector2 by dropping z.
                        rTs.sizeDelta = GamePlayCtrl.Instance.Player.KilledBySR.sprite.bounds.size * 100;
                    }

                }
                else
                {
                    KilledBy.gameObject.SetActive(false);
                }

                // 死亡提示
                DeathTips.text = GetDeathTip();
            }
            else
            {
                // Endless mode hides this text; its own death text is filled in ShowAsEndless.
                DieAtTxt.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 根据情况给出死亡提示
    /// </summary>
    public string GetDeathTip()
    {
        // The generic tips form the pool unless the killer's wrap name matches a case below, which
        // replaces the pool with specific tips; one entry is then picked at random.
        List<string> tipList = new List<string>();
        tipList.Add(JsonLocalization.GetLanText("death_tip_good_system"));
        tipList.Add(JsonLocalization.GetLanText("death_tip_fast_switch"));
        tipList.Add(JsonLocalization.GetLanText("death_tip_fun_no_restore"));
        tipList.Add(JsonLocalization.GetLanText("death_tip_more_vision"));
        tipList.Add(JsonLocalization.GetLanText("death_tip_right_gun"));

        switch (GamePlayCtrl.Instance.Player.KilledByWrapName)
        {
            case "Boss001_wrap_Lizard":
                tipList.Clear();    // 清除其他提示
                tipList.Add(JsonLocalization.GetLanText("death_tip_boss_equip"));
                break;
            case "Boss002_wrap_WolfKing":
				tipList.Clear ();
				tipList.Add (JsonLocalization.GetLanText ("panel_caution_boss_wolfking"));
                break;
            case "Boss003_wrap_Millipede":
                tipList.Clear(); 
				tipList.Add(JsonLocalization.GetLanText("death_tip_boss_equip"));
                break;
            case "Boss004_wrap_Punk":
				tipList.Clear();
				tipList.Add(JsonLocalization.GetLanText("death_tip_boss_equip"));
				tipList.Add(JsonLocalization.GetLanText("death_tip_right_gun"));
				tipList.Add(JsonLocalization.GetLanText("panel_caution_boss_punk_laser_protect"));
                break;
            case "Enemy007_wrap_JumpPink":
			case "Enemy007_wrap_JumpPinkEX":
                tipList.Clear();
				tipList.Add(JsonLocalization.GetLanText("death_tip_you_jump"));
                break;
			case "Enemy033_wrap_CursedHeart":
			case "Enemy033_wrap_CursedHeartEX":
				tipList.Clear();
				tipList.Add(JsonLocalization.GetLanText("death_tip_cursed_heart"));
				break;
			case "Enemy001_wrap":
			case "Enemy002_wrap":
			case "Enemy011_wrap_Worm":
				tipList.Clear();
				tipList.Add(JsonLocalization.GetLanText("death_tip_are_you_serious"));
				break;
			case "Enemy021_wrap_StarAward":
				tipList.Clear();
				tipList.Add(JsonLocalization.GetLanText("death_tip_money"));
				break;
			case "Enemy043_wrap_LaserBoy":
				tipList.Clear();
				tipList.Add(JsonLocalization.GetLanText("death_tip_laser_boy"));
				break;
            default:
                break;
        }

        // RandomIdx excludes its max, so the index is always within the list.
        if (tipList.Count > 0)
        {
            return tipList[
                RandomUtil.RandomIdx(tipList.Count)
            ];
        }
        else
        {
            return string.Empty;
        }
    }

    public void GenAwardMulti()
    {
        int randIdx = RandomUtil.RandomIdx(100);
        if (randIdx < 70)
        {
            AwardMulti = 2;
        }
        else if (randIdx >= 70 && randIdx < 90)
        {
            AwardMulti = 3;
        }
        else
        {
            AwardMulti = 4;
        }

        AwardMulti = 2;
    }

    public void RefreshAfterMultiAward(int addition)
    {
		// Unlike the first display, the total here reads StarAmount alone, without adding this
		// run's stars.
		MoneyAdd.text = "+" + (SavedGot + addition);
		MoneyTotal.text = string.Empty + GameGlobalData.StarAmount;
        BtnMultiAward.SetActive(false);
    }

	public void RefreshEndlessAfterMultiAward(int addition){
		TxtStarGet.text = "+" + (EndlessSavedGot + addition);
		TxtStarTotal.text = string.Empty + GameGlobalData.StarAmount;

		BtnEndlessMultiAward.SetActive (false);
	}
    

    /// <summary>
    /// 开始看视频
    /// </summary>
    public void StartShowVideoAD(bool isAward = false)
    {
        if (isAward)
        {
            MonoSingleton<ADUtil>.Instance.ShowFreeAwardVideo();
        }
        else
        {
            MonoSingleton<ADUtil>.Instance.ShowVideoAD();
        }
    }

    public void ShowVideoAD()
    {
        MonoSingleton<ADUtil>.Instance.ShowVideoAD();
    }

    public void ShowFreeAwardVideoAD()
    {
        MonoSingleton<ADUtil>.Instance.ShowFreeAwardVideo();
    }

    public void CancelADProtectBG()
    {
        ADProtectBG.SetActive(false);
    }


	/// <summary>
	/// Get Ads at once of the direct exit or go to research
	/// </summary>
	public void CheckPlayGameEndAds()
	{
		// 显示广告
		if (ADUtil.IsUsingAD() && !ADUtil.IsNoAdsPurchased()) {
				// PlayTimes minus one must exceed 5, so the forced ad needs at least 7 recorded
				// plays.
				int oldPlayCnt = GameStatistic.GetStatNumber (GameStatistic.EItem.PlayTimes);
				oldPlayCnt--;

				bool isExternalAdShown = false;

				// 上一次奖励广告是1200秒之前，且总共玩过了5局以上
				// 则必显示
				if (oldPlayCnt > 5 && 
					MonoSingleton<ADUtil> .Instance.IsAwardVideoNotHitForLong(20 * 60)) {
					isExternalAdShown = true;
					StartShowVideoAD (false);
					MonoSingleton<ADUtil>.Instance.OnAwardVideoStart();
				}

				// 上一次奖励广告是600秒之前
				if (!isExternalAdShown &&
					MonoSingleton<ADUtil> .Instance.IsAwardVideoNotHitForLong(10 * 60)) {
					
					bool isGenerallyShow = false;
					if (isGenerallyShow) {
						StartShowVideoAD (false);
					}
				}
		}
	}

    /// <summary>
    /// 广告检测过后退出游戏
    /// </summary>
	public void AdsAdaptExit()
	{
		CheckPlayGameEndAds ();
        MonoSingleton<UICanvas>.Instance.AdaptExit();
	}

    /// <summary>
    /// 广告检测后再去强化
    /// </summary>
	public void AdsAdaptGoResearch()
	{
		CheckPlayGameEndAds ();
        MonoSingleton<UICanvas>.Instance.EnterResearch();
	}

	/// <summary>
	/// 自定义为无尽模式的UI显示
	/// </summary>
	public void ShowAsEndless()
	{
		ArcadeArea.SetActive (false);
		EndlessArea.SetActive (true);

		NoAdsVerArea.SetActive(false);
		AdsVerArea.SetActive(false);
		EndlessBtnArea.SetActive (true);

		TxtScoreThis.text = GamePlayCtrl.Instance.EndlessLevelMode.ScoreGotInRuntime.ToString();

		// The run's score goes to SetMaxRankScore before GetMaxRankScore is read, and the
		// high-score badge shows whenever the returned best equals this run's score.
		EndlessLevelModeCtrl.SetMaxRankScore (GamePlayCtrl.Instance.EndlessLevelMode.ScoreGotInRuntime);
		int bestScore = EndlessLevelModeCtrl.GetMaxRankScore ();
		TxtScoreBest.text = bestScore.ToString ();
		if (bestScore == GamePlayCtrl.Instance.EndlessLevelMode.ScoreGotInRuntime) {
			TxtNewHighScore.SetActive (true);
		} else {
			TxtNewHighScore.SetActive (false);
		}

		TxtSubmodeInfo.text = JsonLocalization.GetLanText (string.Empty);

		TxtDeadAt.text = JsonLocalization.GetLanText ("word_level_big") + 
			" " + GamePlayCtrl.Instance.EndlessLevelMode.LevelNumber;

		// This level's dead count is saved before it is read back for display.
		EndlessLevelModeCtrl.SaveDeadCount (GamePlayCtrl.Instance.EndlessLevelMode.LevelNumber);
		int thisLevelDeadCount = EndlessLevelModeCtrl.GetDeadCount (GamePlayCtrl.Instance.EndlessLevelMode.LevelNumber);
		TxtDeadAtTimes.text = JsonLocalization.GetLanText ("death_tip_this_level_times", thisLevelDeadCount.ToString ());

		TxtStarGet.text = "+" + GamePlayCtrl.Instance.EndlessLevelMode.StarGotInRuntime;
		TxtStarTotal.text = string.Empty + 
			(GameGlobalData.StarAmount + GamePlayCtrl.Instance.EndlessLevelMode.StarGotInRuntime);

		// Kept for RefreshEndlessAfterMultiAward, which adds the multiplied award to it.
		EndlessSavedGot = GamePlayCtrl.Instance.EndlessLevelMode.StarGotInRuntime;
	}

	/// <summary>
	/// 分享，调用原生分享
	/// </summary>
	public void Share(){
		// The panel switches to a title-only layout before ShareMe and is restored by
		// ResumeFromShare.
		EndlessBtnArea.SetActive (false);
		BigTitle.SetActive (true);
		ResumeFromShareBtn.SetActive (false);



		MonoSingleton<UICanvas>.Instance.ShareMe();

        // Invoke calls ShowResumeFromShareBtn by name after 0.6 seconds, so renaming that method
        // makes the button stop appearing.
        Invoke("ShowResumeFromShareBtn", 0.6f);
	}

    /// <summary>
    /// 因为分享界面立刻返回导致显示状态出问题
    /// 所以用定时显示的方法来处理
    /// </summary>
    public void ShowResumeFromShareBtn()
    {
        ResumeFromShareBtn.SetActive(true);
    }

	/// <summary>
	/// Restores the layout changed by Share; ResumeFromShareBtn keeps its current state.
	/// </summary>
	public void ResumeFromShare(){
		EndlessBtnArea.SetActive (true);
		BigTitle.SetActive (false);
	}

}
