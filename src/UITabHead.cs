/*
 * One tab head that tracks a selected or unselected state and shows the matching image, optionally
 * also making it the button's image. Select runs a first-selection or select-again effect
 * depending on the prior state, and Awake starts every head unselected.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITabHead : MonoBehaviour
{
    public Image OnSelectImage;
    public Image OnUnselectImage;
    public Button ButtProp;
    public bool SetImgToBtn = false; // 是否设置 button.image 为(要选择显示的)那张图片

    public enum EState
    {
        Unselected = 0,
        Selected = 1,
    }
    public EState State = EState.Unselected;

    protected virtual void Awake()
    {
        if (ButtProp == null)
        {
            ButtProp = GetComponent<Button>();
        }

        Unselect();
    }

    public virtual void Select()
    {
        // The state is checked before it is set below, which is how a repeat selection is told
        // apart.
        if (State == EState.Unselected)
        {
            // this is a really select
            RunTabEffect();
        }
        else
        {
            // to Selected as selected before
            RunTabSelectAgainEffect();
        }
        State = EState.Selected;
        if (OnSelectImage != null)
        {
            OnSelectImage.gameObject.SetActive(true);
            // With SetImgToBtn, the button's target graphic follows the visible image, so its
            // transitions act on that image.
            if (SetImgToBtn && ButtProp != null)
            {
                ButtProp.image = OnSelectImage;
            }
        }
        if (OnUnselectImage != null)
        {
            OnUnselectImage.gameObject.SetActive(false);
        }
    }

    public virtual void Unselect()
    {
        State = EState.Unselected;
        if (OnSelectImage != null)
        {
            OnSelectImage.gameObject.SetActive(false);
        }
        if (OnUnselectImage != null)
        {
            OnUnselectImage.gameObject.SetActive(true);
            if (SetImgToBtn && ButtProp != null)
            {
                ButtProp.image = OnUnselectImage;
            }
        }
    }

    /// <summary>
    /// Virtual hooks for subclasses; the base versions here only log.
    /// </summary>
    public virtual void RunTabEffect()
    {
        // 真正选中时显示
        Debug.Log("select tab");
    }

    public virtual void RunTabSelectAgainEffect()
    {
        // 再点选中时显示
        Debug.Log("select again");
    }
}
