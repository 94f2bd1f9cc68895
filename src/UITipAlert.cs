/*
 * Shows one short message at a time, hiding it after a delay.
 */
using UnityEngine;

using UnityEngine.UI;

public class UITipAlert : MonoBehaviour {
  public Text AlertInfo;

  public void ShowAlertInfo(string info, float stayDuration = 2.2f) {
    // Drops a pending hide so the new message stays its full duration.
    CancelInvoke();
    gameObject.SetActive(true);
    this.AlertInfo.text = info;
    Invoke("HideSelf", stayDuration);
  }

  public void HideSelf() {
    gameObject.SetActive(false);
  }
}
