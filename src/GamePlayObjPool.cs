using UnityEngine;

/// <summary>
/// Clones Template on demand and keeps returned clones as inactive children of this object. Each
/// clone carries a PoolItemTag pointing back here, so PoolItemTag.RecycleMe and Recycle put an item
/// back the same way, and any inactive tagged child is free to be fetched again.
/// </summary>
public class GamePlayObjPool : MonoBehaviour
{
    public GameObject Template;

    /// <summary>
    /// Template may still be unset here (CommSoundFXCtrl sets it after AddComponent), so clones are
    /// only made when fetched. A Template that sits under this pool in the scene is hidden so it
    /// never shows or plays as an item of its own.
    /// </summary>
    protected virtual void Awake()
    {
        if (Template != null && Template.transform.parent == transform)
        {
            Template.SetActive(false);
        }
    }

    /// <summary>
    /// Returns a free item, or a new clone named exactly like Template (recycling finds the pool by
    /// the item's name), placed under parent, active, with ReuseReset run on all its IPoolItems.
    /// Null only when there is no Template.
    /// </summary>
    public Transform Fetch(Transform parent)
    {
        Transform item = null;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf && child.gameObject != Template && child.GetComponent<PoolItemTag>() != null)
            {
                item = child;
                break;
            }
        }

        if (item == null)
        {
            if (Template == null)
            {
                Debug.LogError("pool has no template:" + name);
                return null;
            }
            GameObject clone = Instantiate(Template, parent);
            clone.name = Template.name;
            PoolItemTag tag = clone.GetComponent<PoolItemTag>();
            if (tag == null)
            {
                tag = clone.AddComponent<PoolItemTag>();
            }
            tag.ToRecycleParent = transform;
            item = clone.transform;
        }
        else
        {
            item.SetParent(parent, false);
        }

        item.gameObject.SetActive(true);
        IPoolItem[] poolItems = item.GetComponentsInChildren<IPoolItem>(true);
        for (int i = 0; i < poolItems.Length; i++)
        {
            poolItems[i].ReuseReset();
        }
        return item;
    }

    public void Recycle(Transform item)
    {
        item.gameObject.SetActive(false);
        item.SetParent(transform);
    }
}
