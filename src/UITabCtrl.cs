/*
 * Generic tab bar: it gathers the tab heads under a parent, adds a click listener to each, and on
 * selection marks one head selected and all others unselected. A first selection calls the
 * overridable OnHeadSelectedDo and then the optional OnSelectedDoOut callback; clicking the
 * already selected head calls OnHeadSelectedAgainDo instead.
 */
using UnityEngine;
using UnityEngine.Events;

public class UITabCtrl : MonoBehaviour
{
    public Transform HeadItemParent;
    public UITabHead[] TabHeads;
    public UITabHead CurrentSelected;

    public UnityAction OnSelectedAgainDo;
    public UnityAction OnSelectedDoOut;

    protected virtual void Start()
    {
        ReloadAllHeads();
    }

    public virtual void ReloadAllHeads()
    {
        CurrentSelected = null;
        // Only heads on active children are found, since the include-inactive flag is not passed.
        TabHeads = HeadItemParent.GetComponentsInChildren<UITabHead>();
        for (int i = 0; i < TabHeads.Length; i++)
        {
            // Copied to a local so each listener captures its own head rather than the shared loop
            // index.
            var tmpHead = TabHeads[i];
            if (tmpHead != null)
            {
                tmpHead.ButtProp.onClick.AddListener(() => 
                {
                    OnHeadSelected(tmpHead);
                });
            }
        }
    }

    public virtual void DestroyAllHeads()
    {
        foreach (Transform item in HeadItemParent)
        {
            Destroy(item.gameObject);
        }
        TabHeads = null;
        CurrentSelected = null;
    }

    public virtual void OnHeadSelected(UITabHead tabHead)
    {
        for (int i = 0; i < TabHeads.Length; i++)
        {
            if (TabHeads[i] == tabHead)
            {
                // The flag is true for a new selection and false when the head was already
                // selected; the state is read before Select() changes it.
                bool isSelectAgain = true;
                if (TabHeads[i].State == UITabHead.EState.Selected)
                {
                    isSelectAgain = false;
                }

                TabHeads[i].Select();
                CurrentSelected = TabHeads[i];

                if (isSelectAgain == false)
                {
                    OnHeadSelectedAgainDo();
                }
                else
                {
                    OnHeadSelectedDo(TabHeads[i]);
                    if (OnSelectedDoOut != null)
                    {
                        OnSelectedDoOut();
                    }
                }
            }
            else
            {
                TabHeads[i].Unselect();
            }
        }
    }



    public virtual void OnHeadSelectedDo(UITabHead tabHead)
    {
        // 实际实现用
        Debug.Log("OnHeadSelectedDo");
    }

    public virtual void OnHeadSelectedAgainDo()
    {
        // 实际实现用
        Debug.Log("OnHeadSelectedAgainDo");

        if (OnSelectedAgainDo != null)
        {
            OnSelectedAgainDo();
        }
    }
}
