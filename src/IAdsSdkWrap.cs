/// <summary>
/// One ad SDK as ADUtil uses it. The bool results tell whether the SDK could show the ad, so
/// ADUtil can fall back to the next wrapper.
/// </summary>
public interface IAdsSdkWrap {
  void InitAD();
  bool ShowVideoAd();
  bool IsRewardVideoReady();
  bool ShowRewardVideoAd(ADUtil.AdsDispResultRun rr);
  bool ShowBannerAd();
  void HideBannerAd();
}
