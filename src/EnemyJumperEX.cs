/*
 * Jumping enemy that plays jump and stand animations while alive. On each jump it also tweens its
 * wrap object's z rotation, and the direction alternates every jump.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyJumperEX : Enemy
{
    public JumpMovement JumpMovement;//创建跳动实例

    public float SideDistance = 5f;//旋转多少

    /// <summary>
    /// Either 1 or -1, flipped after each rotating jump.
    /// </summary>
    private int _jumpDirection = 1;//旋转方向


    protected override void Awake()
    {
        base.Awake();

        JumpMovement = (JumpMovement) BodyMovement;
        JumpMovement.OnStateChange = OnJumpStateChangeDo;
    }


    public override void OnJumpStateChangeDo()
    {
        if (JumpMovement.State == JumpMovement.EState.Jump)
        {
            if (!HasDead())
            {
                SAnimator.PlayAnimByName("Jump");
                if(_wrap!= null)
                {
                    // The target is current z plus SideDistance × direction × 0.7 × (6.11 − local
                    // y), so the swing shrinks the higher the enemy stands. With defaults at y =
                    // 1.11 that is 5 × 0.7 × 5 = 17.5 degrees over one jump's duration.
                    _wrap.transform.DOLocalRotate(
                        new Vector3(0f,
                            0f, 
                            _wrap.transform.localEulerAngles.z + (SideDistance * _jumpDirection * 0.7f * (6.11f-transform.localPosition.y)))
                        , JumpMovement.JumpDuration
                        );

                    // The flip only happens when a wrap exists, so without one the direction never
                    // changes.
                    _jumpDirection = _jumpDirection * -1;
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
