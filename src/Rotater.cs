/*
 * Spins around Z while Running, by Speed degrees per frame, scaled by timeScale when
 * IsTimeScaleSence so a paused game stops it. MakeDifference randomizes its speed and direction.
 */
using UnityEngine;

public class Rotater : MonoBehaviour,IDifferentiation
{
    public enum EState
    {
        Idle,
        Running,
    }
    
    public EState State = EState.Idle;
    
    public float Speed = 1f;
    public bool IsTimeScaleSence =true;
    
    
    
    public void StartRotate() {
        State = EState.Running;
    }
    
    public void StopRotate() {
        State = EState.Idle;
    }
    
    protected virtual void Update()
    {
        if (State == EState.Running)
        {
            if (IsTimeScaleSence)
            {
                // The turn is applied per frame rather than per second, so the rate of rotation
                // follows the frame rate.
                transform.Rotate(new Vector3(0f, 0f, Speed * Time.timeScale));
            }
            else
            {
                transform.Rotate(new Vector3(0f, 0f, Speed)); 
            }
        }
    }
    
    
    
    public void SetDiffParam(float param) {

    }
    
    public float GetDiffParam() {
        return 1f;
    }

    /// <summary>
    /// 每次差异化一些细节
    /// </summary>
    public void MakeDifference() {

        //速度差异化
        int speedUpRoll = RandomUtil.RandomIdx(1, true);
        // Example: Speed 10 gives a change of 0 to 3, so the new speed is 7 to 13, which the
        // second roll may then negate to spin the other way.
        float deltaSpeed = Random.Range(0, Speed * 0.3f);
        if (speedUpRoll == 1)
        {
            Speed += deltaSpeed; 
        }
        else
        {
            Speed -= deltaSpeed;
        }

        //正反转的情况
        int reverseRoll = RandomUtil.RandomIdx(1, true); //负数则要反转
        if (reverseRoll == 1)
        {
            Speed = -Speed;
        }
    }
}
