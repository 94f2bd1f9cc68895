/*
 * Handles the no-ads purchase result. Success waits 0.5 s, then saves the flag, hides the main
 * menu's no-ads button, shows a 2.2 s thank-you alert and closes the panel.
 */
using UnityEngine;

public class GamePurchaseCtrl : MonoBehaviour
{
    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void OnPurchaseSuccess() {
        Invoke("DoOnPurchaseSuccess", 0.5f);
    }

    private void DoOnPurchaseSuccess()
    {
        ADUtil.SaveNoAdsPurchased();
        MonoSingleton<UICanvas>.Instance.PanelMain.HideNoAdBtn();
        MonoSingleton<UICanvas>.Instance.TipAlert.ShowAlertInfo(JsonLocalization.GetLanText("thanks_for_purchase"), 2.2f);
        Close();
    }

    public void OnPurchaseFail()
    {
    }
}
