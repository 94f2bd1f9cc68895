/*
 * Copies ToFallow's world rotation onto this object every frame.
 */
using UnityEngine;

public class RotateFallower : MonoBehaviour
{

    public Transform ToFallow;

    virtual protected void Update()
    {
        transform.rotation = ToFallow.rotation;
    }

}
