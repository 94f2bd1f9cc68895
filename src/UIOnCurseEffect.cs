/*
 * Flashes the curse image. DispOnCurse activates the object and fades alpha to 0.5 over
 * LightUpDuration, then back to 0 over LightDownDuration. ResetImg then restores the purple color
 * at zero alpha and hides the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIOnCurseEffect : MonoBehaviour
{

    public Image Img;
    /// <summary>
    /// This holds only the fade-up tween; the fade-down tween made in the callback is not stored.
    /// </summary>
    public Tweener Tw;
    public float LightUpDuration = 0.3f;
    public float LightDownDuration = 1.0f;

    // Use this for initialization
    void Start()
    {
        if (Img == null)
        {
            Img = GetComponent<Image>();
        }
    }

    public void ResetImg()
    {
        // Alpha starts at 0 so that the next DispOnCurse fades up from invisible.
        Img.color = new Color(0.33f, 0.03f, 0.48f, 0.0f);
        gameObject.SetActive(false);
    }

    public void DispOnCurse()
    {
        gameObject.SetActive(true);
        Tw = Img.DOFade(0.5f, LightUpDuration).OnComplete( () => { Img.DOFade(0.0f, LightDownDuration).OnComplete(ResetImg); });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
