using System.Collections;
using UnityEngine;

using UnityEngine.UI;

// 解锁提示（只有文字，没有道具图标）
public class UIUnlockTips : MonoBehaviour {
  public Text TxtTip;
  public float StayDuration = 3f;

  public void ShowUnlockNoItem(string text) {
    // A new tip restarts the wait, so it stays for its full duration.
    StopAllCoroutines();
    gameObject.SetActive(true);
    this.TxtTip.text = text;
    StartCoroutine(HideLater());
  }

  // Real time is used, because the tip can show while a panel keeps timeScale at zero.
  IEnumerator HideLater() {
    float hideAt = Time.unscaledTime + StayDuration;
    while (Time.unscaledTime < hideAt) {
      yield return null;
    }
    HideSelf();
  }

  public void HideSelf() {
    gameObject.SetActive(false);
  }
}
