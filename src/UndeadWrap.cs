/*
 * Links a wrapper to its UndeadThing, searching the children in Awake when the field is
 * unassigned.
 */
using UnityEngine;

public class UndeadWrap : MonoBehaviour
{
    public UndeadThing Undead;

    private void Awake()
    {
        if (Undead == null)
        {
            Undead = transform.GetComponentInChildren<UndeadThing>();
        }
    }
}
