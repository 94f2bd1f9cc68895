/*
 * Hooks a button to the ad utility's gift video ad and shows the current award amount on each
 * enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTGift : MonoBehaviour
{
    public Image ImgGiftBox;
    public Text TxtAwardAmt;
    public Button TGiftButton;

    public void Awake()
    {
        // Falls back to a Button on this object when none is assigned in the inspector.
        if (TGiftButton == null)
        {
            TGiftButton = GetComponent<Button>();
        }
        if (TGiftButton != null)
        {
            TGiftButton.onClick.AddListener(MonoSingleton<ADUtil>.Instance.ShowTGiftVideoAD);
        }
    }

    protected void OnEnable()
    {
        TxtAwardAmt.text = "+" + MonoSingleton<ADUtil>.Instance.GetCurrentTGiftAwardAmt();
    }
}
