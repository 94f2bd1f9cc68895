/*
 * Adds one random Z rotation, between MinRotateZ and MaxRotateZ degrees, at Start.
 */
using UnityEngine;

public class RotateRandomInit : MonoBehaviour
{
    public float MinRotateZ;
    public float MaxRotateZ = 360f;

    public void Start() {
        transform.Rotate(new Vector3(0f, 0f,Random.Range(MinRotateZ,MaxRotateZ)));
    }
}
