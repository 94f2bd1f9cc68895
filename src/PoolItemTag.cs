/*
 * ForceDestroy destroys the object. Otherwise the object is hidden and moved under
 * ToRecycleParent, and with no parent set it is left untouched.
 */
using UnityEngine;

public class PoolItemTag : MonoBehaviour
{

    public Transform ToRecycleParent; //记录recycle物体


    public bool ForceDestroy;

    public void RecycleMe() {

        if (ForceDestroy)
        {
            Destroy(gameObject);
            return;
        }
        if (ToRecycleParent != null)
        {
            gameObject.SetActive(false);
            transform.SetParent(ToRecycleParent);
        }
    }

}
