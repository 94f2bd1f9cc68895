/*
 * Adapts the Vungle SDK to the wrapper interface ADUtil uses. InitAD starts the SDK; once it
 * reports ready, the three placements are loaded and the start and finish events are hooked. A
 * rewarded request stores its callbacks in two fields and plays the placement, and the SDK events
 * then run each callback once and clear it.
 */
using UnityEngine;

using UnityEngine.Events;

public class VungleADWrap : MonoBehaviour, IAdsSdkWrap {
  public const string gameID = "YOUR_VUNGLE_APP_ID";
  private static bool _testMode = false;
  private bool _isInitOK = false;
  private string _basicVideoPlacementId = "YOUR_VUNGLE_DEFAULT_PLACEMENT_ID";
  private string _rewardVideoPlacementId = "YOUR_VUNGLE_REWARDED_PLACEMENT_ID";
  private string _bannerADPlacementId = "YOUR_VUNGLE_BANNER_PLACEMENT_ID";
  /// <summary>
  /// Run by the next ad-started event of any placement, not only the rewarded one, then cleared.
  /// </summary>
  protected UnityAction NextADStartDo;
  /// <summary>
  /// Runs only for a completed view of the rewarded placement, then cleared; a skipped video leaves
  /// it set until the next request resets it.
  /// </summary>
  protected UnityAction NextRewardADFinishDo;


  public VungleADWrap() : base() { }

  public void InitAD() {
    Debug.Log("Start Vungle Init");
    Vungle.init(gameID);
    Vungle.onInitializeEvent += OnVungleInitOK;
  }

  protected void OnVungleInitOK() {
    Debug.Log("Vungle init OK");
    this._isInitOK = true;
    Vungle.loadAd(this._basicVideoPlacementId);
    Vungle.loadAd(_bannerADPlacementId);
    Vungle.loadAd(this._rewardVideoPlacementId);
    Vungle.onAdStartedEvent += OnADStartDo;
    Vungle.onAdFinishedEvent += OnADFinishedDo;
  }

  protected void OnADStartDo(string placementID) {
    if (this.NextADStartDo != null) {
      this.NextADStartDo();
      this.NextADStartDo = null;
    }
  }

  public void OnADFinishedDo(string placementID, AdFinishedEventArgs arg) {
    if (placementID == this._rewardVideoPlacementId && arg.IsCompletedView) {
      if (this.NextRewardADFinishDo != null) {
        this.NextRewardADFinishDo();
        this.NextRewardADFinishDo = null;
      }
    }
  }

  public bool ShowBannerAd() {//bannerAD
    if (Vungle.isAdvertAvailable(this._bannerADPlacementId)) {
      return true;
    }

    return false;
  }

  public void HideBannerAd() {
    Vungle.closeAd(this._bannerADPlacementId);
  }

  /// <summary>
  /// Loading right after playing requests the next video, so a later call can find one available.
  /// </summary>
  public bool ShowVideoAd() {
    if (Vungle.isAdvertAvailable(this._basicVideoPlacementId)) {
      Vungle.playAd(this._basicVideoPlacementId);
      Vungle.loadAd(this._basicVideoPlacementId);
      return true;
    }

    return false;
  }

  public bool IsRewardVideoReady() {
    return Vungle.isAdvertAvailable(this._rewardVideoPlacementId);
  }

  public bool ShowRewardVideoAd(ADUtil.AdsDispResultRun rr) {
    if (Vungle.isAdvertAvailable(this._rewardVideoPlacementId)) {
      // A callback of an earlier request, skipped or never started, does not carry over.
      this.NextADStartDo = null;
      this.NextRewardADFinishDo = null;
      if (rr.OnStart != null) {
        this.NextADStartDo = rr.OnStart;
      }

      if (rr.OnFinish != null) {
        this.NextRewardADFinishDo = rr.OnFinish;
      }
      Vungle.playAd(this._rewardVideoPlacementId);
      // Queues the next rewarded video so IsRewardVideoReady can turn true again.
      Vungle.loadAd(this._rewardVideoPlacementId);
      return true;
    }

    return false;
  }
}
