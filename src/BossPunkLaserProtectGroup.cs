/*
 * On each enable, gives the Rotater a random speed in the min to max range with a random
 * direction, and a random starting z angle.
 */
using UnityEngine;

public class BossPunkLaserProtectGroup : MonoBehaviour
{
    public Rotater RT;
    public float StartRotateMin = 0;
    public float RotateSpeedMin = 0.1f;
    public float RotateSpeedMax = 2f;
    public float StartRotateMax = 90f;

    public void OnEnable()
    {
        float sign = 1;
        if (RandomUtil.RandomBool())
        {
            sign = -1;
        }
        // The sign flips the spin direction for about half of the enables.
        RT.Speed = Random.Range(RotateSpeedMin, RotateSpeedMax) * sign;
        transform.localEulerAngles = new Vector3(0, 0, Random.Range(StartRotateMin, StartRotateMax));
    }
}
