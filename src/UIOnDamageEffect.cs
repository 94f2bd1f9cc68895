using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIOnDamageEffect : MonoBehaviour
{

    public Image Img;
    public float LightUpDuration = 0.3f;
    public float LightDownDuration = 1.0f;

    public void ResetImg()
    {
        // Resets to fully transparent red, so the next flash starts from nothing.
        Img.color = new Color(0.8f, 0.0f, 0.0f, 0.0f);
        gameObject.SetActive(false);
    }

    public void DispOnDamage()
    {
        gameObject.SetActive(true);
        // A hit during the fade-out restarts the flash, so the old fade's ResetImg cannot hide it.
        Img.DOKill();
        Img.DOFade(0.5f, LightUpDuration).OnComplete( () => { Img.DOFade(0.0f, LightDownDuration).OnComplete(ResetImg); });
    }
}
