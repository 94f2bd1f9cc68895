/*
 * Shield orb for the boss. ActEnter slides it in from above and starts its wrapper rotating,
 * ActGoBack slides it back up, and any hit it counts makes it spike for a short time.
 */
using DG.Tweening;
using UnityEngine;

public class ChaosProtectBall : EnemyBodyPart
{
    public enum EActState
    {
        Idle,
        Spike
    }
    public EActState ActState;
    public Rotater WrapRT;
    public EnemyBullet EB;

    public float StartLocalY = 6;
    public float RunLocalY = 2.23f;
    public float EnterDuration = 3;
    public float SpikeDuration = 1;

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        var bullet = collision.GetComponent<Bullet>();
        if (bullet != null)
        {
            // Bullets with these names skip the base handling entirely, so they neither damage the
            // ball nor make it spike.
            if (bullet.name == "BulletProtect" || bullet.name == "BulletDefenseBall" || bullet.name == "TrapBullet" || bullet.name == "SpikedTrapBullet" || bullet.name == "MineBombBullet")
            {
                return;
            }
        }
        base.OnTriggerEnter2D(collision);
    }

    protected override void OnHitOtherThings(Bullet bullet)
    {
        Debug.Log("OnHitOtherThings!!");
        // Every hit that the base class processes triggers a spike.
        ActSpike();
    }

    public void ActEnter()
    {

        SAnim.PlayAnimByName("Idle");
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(0, StartLocalY, 0);
        transform.DOLocalMoveY(RunLocalY, EnterDuration).OnComplete(() =>
        {
            WrapRT.State = Rotater.EState.Running;
            ActIdle();
        });
    }
    public void ActGoBack()
    {
        // Only moves the ball back up over 1.5 seconds; the object stays active and the rotater
        // keeps its state.
        transform.DOLocalMoveY(StartLocalY, 1.5f);
    }
    public void ActSpike()
    {
        Debug.Log("Spkike!!");
        ActState = EActState.Spike;
        SAnim.PlayAnimByName("Spike");
        EB.gameObject.SetActive(true);
        // Cancelling pending invokes means a hit during a spike restarts the SpikeDuration timer
        // instead of letting the spike end early.
        CancelInvoke();
        Invoke("ActIdle", SpikeDuration);
    }
    public void ActIdle()
    {
        ActState = EActState.Idle;
        SAnim.PlayAnimByName("Idle");
        EB.gameObject.SetActive(false);
    }
}
