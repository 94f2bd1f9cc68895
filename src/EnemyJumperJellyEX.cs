/*
 * Jelly jumping enemy whose animations follow its jump state while alive. Only its first five
 * jumps also tween the wrap's z rotation. All of those turn the same way, with the direction
 * picked at random on the first of them.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyJumperJellyEX : Enemy
{
    public JumpMovement JumpMovement;//创建跳动实例

    public float RotateDistance = 5f;//旋转多少

    /// <summary>
    /// Counts down once per rotating jump; at zero, rotation stops for good.
    /// </summary>
    private int _jumpRotateTImes = 5;//能旋转的次数

    private int _jumpDirection = 1;//旋转方向


    protected override void Awake()
    {
        base.Awake();

        JumpMovement = (JumpMovement)BodyMovement;
        JumpMovement.OnStateChange = OnJumpStateChangeDo;
    }


    public override void OnJumpStateChangeDo()
    {
        if (JumpMovement.State == JumpMovement.EState.Jump)
        {
            if (!HasDead())
            {
                SAnimator.PlayAnimByName("Jump");

                if(_wrap!=null && _jumpRotateTImes>0)
                {
                    // Direction is only randomized while the counter is still 5, on the first
                    // rotating jump, and then stays fixed.
                    if(_jumpRotateTImes==5)
                    {
                        if(RandomUtil.RandomBool())
                        {
                            _jumpDirection = -1;
                        }
                    }

                    // Same formula as the alternating jumper. For example, RotateDistance 5 at y =
                    // 2.11 gives 5 × 0.7 × 4 = 14 degrees per jump.
                    _wrap.transform.DOLocalRotate(
                    new Vector3(0f,
                    0f,
                    _wrap.transform.localEulerAngles.z + (RotateDistance * _jumpDirection * 0.7f * (6.11f - transform.localPosition.y)))
                    , JumpMovement.JumpDuration
                    );

                    _jumpRotateTImes--;
                }
                
            }
        }
        else if (JumpMovement.State == JumpMovement.EState.Stand)
        {
            if (!HasDead())
            {
                SAnimator.PlayAnimByName("Stand");
            }
        }

    }

}
