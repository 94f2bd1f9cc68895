/*
 * Routes the game's ad requests through a list of SDK wrappers taken from components on the same
 * object, and turns finished rewarded videos into in-game awards. Awake collects and starts the
 * wrappers. The Show methods try them in list order until one accepts, while ShowAwardVideo first
 * tries a preferred wrapper that rotates after each success. Each reward flow stores its amount in
 * a field, packs a finish callback into an AdsDispResultRun and passes it to ShowAwardVideo; the
 * callback pays out and clears the field. A stored no-ads purchase skips the video and pays
 * rewarded flows at once.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Monetization;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Events;

public class ADUtil : MonoSingleton<ADUtil> {
  /// <summary>
  /// Callbacks for one rewarded video; either may be null, and both wrappers in this program run
  /// OnFinish only for a completed view.
  /// </summary>
  public struct AdsDispResultRun {
    public UnityAction OnStart;
    public UnityAction OnFinish;
  }

  private static string _noadSaveKey = "IHateAds";
  /// <summary>
  /// Index of the wrapper tried first for the next rewarded video, so sources take turns.
  /// </summary>
  private int _preferIdx = 0;
  private List<IAdsSdkWrap> _adsList = new List<IAdsSdkWrap>();
  /// <summary>
  /// Holds the unscaled time at which the last rewarded video started, set by OnAwardVideoStart,
  /// not an elapsed span.
  /// </summary>
  private float _lastAwardVideoPlayTime = -1f;//自从上次广告开始 后过了多久 -1代表无记录
  /// <summary>
  /// Pending gift amount; 0 means no gift is on offer, and Update only draws a new one while it is
  /// 0.
  /// </summary>
  private int _nextTGiftAwardAmt = 0;
  /// <summary>
  /// Unscaled time from which the next gift may be drawn; negative until the first Update sets it.
  /// </summary>
  private float _nextTGiftTime = -1f;
  private bool _hasGotTGift = false;//打天神礼物 1天就1次
  private int _nextMultiAwardAmt = 0;//单机收益翻倍所奖励的星级
  private int _nextEndlessMultiAwardAmt = 0;//无尽模式收益翻倍所奖励的星级

  public ADUtil() : base() { }

  public static bool IsUsingAD() {
    return true;
  }

  /// <summary>
  /// Any stored value above 0 counts as purchased; a missing key reads as 0.
  /// </summary>
  public static bool IsNoAdsPurchased() {
    return PlayerPrefs.GetInt(_noadSaveKey, 0) > 0;
  }

  public static void SaveNoAdsPurchased() {
    PlayerPrefs.SetInt(_noadSaveKey, 1);
  }

  public static void RestoreNoAd() {

  }

  /// <summary>
  /// List order set here is the fallback order in every Show method, and both wrappers are looked
  /// up on this same GameObject.
  /// </summary>
  private void Awake() {
    DontDestroyOnLoad(gameObject);
    if (!IsUsingAD()) {
      return;
    }

    this._adsList.Add(GetComponent<UnityADWrap>());
    this._adsList.Add(GetComponent<VungleADWrap>());

    for (int i = 0; i < this._adsList.Count; ++i) {
      this._adsList[i].InitAD();
    }

    this._lastAwardVideoPlayTime = -1f;
  }

  /// <summary>
  /// A purchase counts as success without showing anything; otherwise the first wrapper that
  /// accepts wins.
  /// </summary>
  public bool ShowVideoAD() {
    if (IsNoAdsPurchased()) {
      return true;
    }

    for (int i = 0; i < this._adsList.Count; ++i) {
      if (this._adsList[i].ShowVideoAd()) {
        return true;
      }
    }

    return false;
  }

  //传普通广告进来 用来当作awardvideo使
  public bool ShowAwardVideo(AdsDispResultRun adrr) {
    // With a no-ads purchase OnFinish runs synchronously, so the reward is paid before this
    // returns true.
    if (!IsUsingAD()) {
      return false;
    }

    if (IsNoAdsPurchased()) {
      if (adrr.OnFinish != null) {
        adrr.OnFinish();
      }
      return true;
    }

    if (!IsAwardVideoReady()) {
      MonoSingleton<UICanvas>.Instance.TipAlert.ShowAlertInfo(JsonLocalization.GetLanText("ad_no_ready"), 2.2f);
      return false;
    }

    // Only a null OnStart is replaced, so a caller-supplied OnStart leaves _lastAwardVideoPlayTime
    // unchanged.
    if (adrr.OnStart == null) {
      adrr.OnStart = OnAwardVideoStart;
    }

    //不同SDK广告源轮流用
    if (this._adsList[this._preferIdx].ShowRewardVideoAd(adrr)) {
      // With two wrappers the index goes 0, 1, 0, so back-to-back videos alternate sources when
      // both are ready.
      ++this._preferIdx;
      if (_preferIdx >= this._adsList.Count) {
        this._preferIdx = 0;
      }
      return true;
    }

    // If the preferred source declines, scan from index 0; this path leaves _preferIdx unchanged.
    for (int i = 0; i < this._adsList.Count; ++i) {
      if (this._adsList[i].ShowRewardVideoAd(adrr)) {
        return true;
      }
    }

    return false;
  }

  public void OnAwardVideoStart() {
    this._lastAwardVideoPlayTime = Time.unscaledTime;
    Debug.Log("Last Award Video Play Time: " + this._lastAwardVideoPlayTime);
  }

  public bool IsAwardVideoReady() {
    for (int i = 0; i < this._adsList.Count; ++i) {
      if (this._adsList[i].IsRewardVideoReady()) {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// True when no rewarded video has started and the app has run longer than longTime seconds, or
  /// when the last one started at least longTime seconds ago; with 1200, a start at 100 makes this
  /// true from 1300 on.
  /// </summary>
  public bool IsAwardVideoNotHitForLong(int longTime = 1200) {
    if (this._lastAwardVideoPlayTime <= 0 && Time.unscaledTime > longTime) {
      return true;
    }

    if (this._lastAwardVideoPlayTime > 0 && this._lastAwardVideoPlayTime + longTime <= Time.unscaledTime) {
      return true;
    }

    return false;
  }

  #region T Gift Award
  public int GetCurrentTGiftAwardAmt() {
    return this._nextTGiftAwardAmt;
  }

  /// <summary>
  /// Needs a ready rewarded video, a drawn amount, and at least 30 seconds since the last video
  /// started, or no start yet.
  /// </summary>
  public bool IsGiftReady() {
    if (!IsUsingAD()) {
      return false;
    }

    if (!IsAwardVideoReady()) {
      return false;
    }

    if (this._nextTGiftAwardAmt > 0) {
      if (this._lastAwardVideoPlayTime < 0 || this._lastAwardVideoPlayTime + 30f <= Time.unscaledTime) {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Draw ranges: 0-7 gives 900, 8-29 gives 1000, 30-79 gives 1500, 80-91 gives 1800, anything else
  /// 2000; a draw of 45 gives 1500.
  /// </summary>
  private void GenTGiftAwardAmt() {
    int randIdx = RandomUtil.RandomIdx(100);
    if (randIdx < 8) {
      this._nextTGiftAwardAmt = 900;
    } else if (randIdx >= 8 && randIdx < 30) {
      this._nextTGiftAwardAmt = 1000;
    } else if (randIdx >= 30 && randIdx < 80) {
      this._nextTGiftAwardAmt = 1500;
    } else if (randIdx >= 80 && randIdx < 92) {
      this._nextTGiftAwardAmt = 1800;
    } else {
      this._nextTGiftAwardAmt = 2000;
    }
    Debug.Log("_nextTGiftAwardAmt = " + this._nextTGiftAwardAmt);
  }

  /// <summary>
  /// Clearing the amount makes IsGiftReady false until Update draws again at the new time.
  /// </summary>
  public void ReceiveTGift() {
    GameGlobalData.AddStars(this._nextTGiftAwardAmt);
    this._nextTGiftAwardAmt = 0;
    this._nextTGiftTime = Time.unscaledTime + 600f;//10分钟后生成下次
  }

  /// <summary>
  /// A zero amount means nothing has been drawn, so no video is started.
  /// </summary>
  public void ShowTGiftVideoAD() {
    if (this._nextTGiftAwardAmt == 0) {
      return;
    }

    AdsDispResultRun adrr = new AdsDispResultRun();
    adrr.OnFinish = this.ReceiveTGift;
    ShowAwardVideo(adrr);
  }
  #endregion

  #region Multi Award for Star
  public void ShowMultiAwardVideoAD() {
    // Extra stars are the saved haul times one less than the multiplier: 40 stars at 3x add 80.
    // The amount is stored first so the finish callback can read it.
    int newAwardAmt = MonoSingleton<UICanvas>.Instance.PanelGameOver.SavedGot * (MonoSingleton<UICanvas>.Instance.PanelGameOver.AwardMulti - 1);
    this._nextMultiAwardAmt = newAwardAmt;

    AdsDispResultRun adrr = new AdsDispResultRun();
    adrr.OnFinish = this.ReceiveMultiAward;
    ShowAwardVideo(adrr);
  }

  public void ReceiveMultiAward() {
    GameGlobalData.AddStars(this._nextMultiAwardAmt);
    MonoSingleton<UICanvas>.Instance.PanelGameOver.RefreshAfterMultiAward(this._nextMultiAwardAmt);
    this._nextMultiAwardAmt = 0;
  }

  public void ShowEndlessMultiAwardVideoAD() {
    // Kept in its own field so a pending single-run amount is not overwritten.
    int newAwardAmt = MonoSingleton<UICanvas>.Instance.PanelGameOver.EndlessSavedGot * (MonoSingleton<UICanvas>.Instance.PanelGameOver.AwardMulti - 1);
    this._nextEndlessMultiAwardAmt = newAwardAmt;

    AdsDispResultRun adrr = new AdsDispResultRun();
    adrr.OnFinish = this.ReceiveEndlessMultiAward;
    ShowAwardVideo(adrr);
  }

  public void ReceiveEndlessMultiAward() {
    GameGlobalData.AddStars(this._nextEndlessMultiAwardAmt);
    MonoSingleton<UICanvas>.Instance.PanelGameOver.RefreshEndlessAfterMultiAward(this._nextEndlessMultiAwardAmt);
    this._nextEndlessMultiAwardAmt = 0;
  }
  #endregion

  #region  free Award
  /// <summary>
  /// The finish callback does nothing, so only OnStart's timestamp results.
  /// </summary>
  public void ShowFreeAwardVideo() {
    AdsDispResultRun adrr = new AdsDispResultRun();
    adrr.OnFinish = this.Nothing;
    ShowAwardVideo(adrr);
  }

  public void Nothing() {

  }
  #endregion

  #region Power Panel 功能按钮点击后的广告相关
  public void ShowPowerVideoAD() {
    AdsDispResultRun adrr = new AdsDispResultRun();
    adrr.OnFinish = this.ReceivePower;
    ShowAwardVideo(adrr);
  }

  /// <summary>
  /// Grant by counted plays minus one: under 12 gives 5, 12-19 gives 3, 20-29 gives 2, else 1; a
  /// PlayTimes of 15 becomes 14 and grants 3.
  /// </summary>
  public void ReceivePower() {
    int nextIdx = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
    --nextIdx;
    if (nextIdx < 12) {
      MonoSingleton<PlayLimitMgr>.Instance.AddLeftPL(5);
    } else if (nextIdx < 20) {
      MonoSingleton<PlayLimitMgr>.Instance.AddLeftPL(3);
    } else if (nextIdx < 30) {
      MonoSingleton<PlayLimitMgr>.Instance.AddLeftPL(2);
    } else {
      MonoSingleton<PlayLimitMgr>.Instance.AddLeftPL(1);
    }
    MonoSingleton<UICanvas>.Instance.PowerPurchaseCtrl.Close();
  }

  public void ShowFreeClassVideoAD() {
    AdsDispResultRun adrr = new AdsDispResultRun();
    adrr.OnFinish = this.ReceiveFreeClass;
    ShowAwardVideo(adrr);
  }

  public void ReceiveFreeClass() {
    MonoSingleton<UICanvas>.Instance.PanelGuardSubMode.ArcadeModeCtrl.SetThisTimeFree();
    MonoSingleton<UICanvas>.Instance.PanelGuardSubMode.ArcadeModeCtrl.Play();
  }
  #endregion

  #region Banner AD
  public bool ShowBannerAD() {
    if (IsNoAdsPurchased()) {
      return true;
    }

    for (int i = 0; i < this._adsList.Count; ++i) {
      if (this._adsList[i].ShowBannerAd()) {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Every wrapper is asked, since which one showed the banner is not recorded.
  /// </summary>
  public void HideBannerAD() {
    for (int i = 0; i < this._adsList.Count; ++i) {
      this._adsList[i].HideBannerAd();
    }
  }
  #endregion

  #region Update
  /// <summary>
  /// The first frame sets the first draw 120 seconds out; later draws follow ReceiveTGift's
  /// schedule, and none happens while an amount is pending.
  /// </summary>
  protected void Update() {
    if (this._nextTGiftTime < 0) {
      this._nextTGiftTime = Time.unscaledTime + 120f;//2分钟后可生成第一个
    }

    if (this._nextTGiftTime > 0f && this._nextTGiftAwardAmt == 0 && this._nextTGiftTime <= Time.unscaledTime) {
      GenTGiftAwardAmt();
    }
  }
  #endregion
}
