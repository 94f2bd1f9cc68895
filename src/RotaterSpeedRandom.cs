/*
 * On Awake, overwrites the Speed of the assigned Rotater, or this object's own, with a random
 * value between RTSpeedMin and RTSpeedMax.
 */
using UnityEngine;

public class RotaterSpeedRandom : MonoBehaviour
{
    public Rotater RT;
    public float RTSpeedMin = -1f;
    public float RTSpeedMax = 1f;

    public void Awake() { 
        if (RT == null) {
            RT = GetComponent<Rotater>();
        }
        if (RT != null) {
            RT.Speed =Random.Range(RTSpeedMin,RTSpeedMax);
        }
    }
    
}
