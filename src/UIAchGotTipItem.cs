/*
 * Shows a sliding achievement notice: it fills the icon and texts, then slides in from the left,
 * waits four seconds, slides out and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class UIAchGotTipItem : MonoBehaviour
{
    public Image BG;
    public Image Icon;
    public Text Name;
    public Text Desc;

    public void DispAchievementItem(GameAchievementBase item)
    {
        Icon.sprite = Resources.Load<Sprite>(item.GetIconPath());
        Icon.color = item.GetIconColor();
        Name.text = item.GetAchLocalDispName();
        Desc.text = item.GetAchLocalDesc();
        DoDispAnim();
    }

    public void DoDispAnim()
    {
        float x = 0;
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        // On screens wider than about 2.05:1 the notice stops 120 units further right; for example
        // 2340x1080 gives 2.17.
        if (aspectRatio > 2.05)
        {
            x += 120;
        }
        // The background fade loops forever; it is killed when the notice destroys itself.
        BG.DOFade(1f, 0.2f).SetLoops(-1, LoopType.Yoyo);


        var rt = GetComponent<RectTransform>();

        rt.anchoredPosition = new Vector2(-500, rt.anchoredPosition.y);
        // SetUpdate(true) runs the slides on unscaled time, so they still finish while the time
        // scale is zero.
        rt.DOAnchorPosX(x, 0.8f).SetUpdate(true).OnComplete(() =>
        {
            rt.DOAnchorPosX(-500, 0.8f).SetDelay(4f).SetUpdate(true).OnComplete(() =>
            {
                BG.DOKill();
                Destroy(gameObject);
            });
        });
    }
}
