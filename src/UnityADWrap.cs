using System.Collections;
using UnityEngine;

#if UNITY_2017_3_OR_NEWER
using UnityEngine.Monetization;
using UnityEngine.Advertisements;
#endif
using UnityEngine.UI;

public class UnityADWrap : MonoBehaviour, IAdsSdkWrap {
  public const string gameID = "YOUR_UNITY_ADS_GAME_ID";
  private static bool _testMode = false;
#if UNITY_2017_3_OR_NEWER
  private string _basicVideoPlacementId = "video";
  private string _rewardVideoPlacementId = "rewardedVideo";
  private string _bannerADPlacementId = "banner";
#endif

  public UnityADWrap() : base() { }

  public void InitAD() {
#if UNITY_2017_3_OR_NEWER
    Monetization.Initialize(gameID, _testMode);
    Advertisement.Initialize(gameID, _testMode);
#endif
  }

  #region VideoAD
  public bool ShowVideoAd() {
#if UNITY_2017_3_OR_NEWER
    if (!Monetization.IsReady(_basicVideoPlacementId)) {
      return false;
    }
    StartCoroutine(ShowVideoAdIfReady());
    return true;
#else
    return false;
#endif
  }

  private IEnumerator ShowVideoAdIfReady() {
#if UNITY_2017_3_OR_NEWER
    if (!Monetization.IsReady(_basicVideoPlacementId)) {
      yield return null;
    }

    if (Monetization.IsReady(_basicVideoPlacementId)) {
      ShowAdPlacementContent adContent = null;
      adContent = Monetization.GetPlacementContent(_basicVideoPlacementId) as ShowAdPlacementContent;
      if (adContent != null) {
        adContent.Show();
      }
    }
#else
    yield return null;
#endif
  }
  #endregion

  #region RewardVideoAD
  // The following code demonstrates how to display a Rewarded ad with a specific
  // placement ID.
  public bool IsRewardVideoReady() {
#if UNITY_2017_3_OR_NEWER
    return Monetization.IsReady(_rewardVideoPlacementId);
#else
    return false;
#endif
  }

  public bool ShowRewardVideoAd(ShowAdCallbacks sac) {
#if UNITY_2017_3_OR_NEWER
    if (!Monetization.IsReady(_rewardVideoPlacementId)) {
      return false;
    }
    StartCoroutine(ShowRewardVideoAdIfReady(sac));
    return true;
#else
    return false;
#endif
  }

  public bool ShowRewardVideoAd(ADUtil.AdsDispResultRun rr) {
#if UNITY_2017_3_OR_NEWER
    if (!Monetization.IsReady(_rewardVideoPlacementId)) {
      return false;
    }

    ShowAdCallbacks sac = new ShowAdCallbacks();
    if (rr.OnStart != null) {
      sac.startCallback = () => {
        rr.OnStart();
      };
    }

    if (rr.OnFinish != null) {
      sac.finishCallback = (finishState) => {
        if (finishState == UnityEngine.Monetization.ShowResult.Finished) {
          rr.OnFinish();
        }
      };
    }

    StartCoroutine(ShowRewardVideoAdIfReady(sac));
    return true;
#else
    return false;
#endif
  }

  private IEnumerator ShowRewardVideoAdIfReady(ShowAdCallbacks sac) {
#if UNITY_2017_3_OR_NEWER
    if (!Monetization.IsReady(_rewardVideoPlacementId)) {
      yield return null;
    }

    if (Monetization.IsReady(_rewardVideoPlacementId)) {
      ShowAdPlacementContent adContent = null;
      // Get the Rewarded ad placement content.
      adContent = Monetization.GetPlacementContent(_rewardVideoPlacementId) as ShowAdPlacementContent;
      if (adContent != null) {
        adContent.Show(sac);
      }
    }
#else
    yield return null;
#endif
  }
  #endregion

  #region BannerAD
  public bool ShowBannerAd() {
#if UNITY_2017_3_OR_NEWER
    if (!Advertisement.IsReady(_bannerADPlacementId)) {
      return false;
    }
    StartCoroutine(ShowBannerWhenReady());
    return true;
#else
    return false;
#endif
  }

  public void HideBannerAd() {
#if UNITY_2017_3_OR_NEWER
    Advertisement.Banner.Hide();
#endif
  }

  private IEnumerator ShowBannerWhenReady() {
#if UNITY_2017_3_OR_NEWER
    if (!Advertisement.IsReady(_bannerADPlacementId)) {
      yield return null;
    }

    if (Advertisement.IsReady(_bannerADPlacementId)) {
      Advertisement.Banner.Show(_bannerADPlacementId);
    }
#else
    yield return null;
#endif
  }
  #endregion
}
