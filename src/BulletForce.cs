/*
 * Holds two tunable float values, Force and ResumeSec, and has no behaviour.
 */
using UnityEngine;

public class BulletForce : MonoBehaviour
{
    public float Force = 100;
    public float ResumeSec = 0.6f;

}
