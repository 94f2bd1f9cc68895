/*
 * Puts the enemy into a timed defense each time its lost-HP fraction has grown by GoDefensePercent
 * since the last defense. During defense it plays the Defense animation, shows BodyDefense, stops
 * moving, and turns off its collider and rigidbody simulation. After DefenseDuration,
 * ResumeFromDefense undoes each of these and plays Walk.
 */
using UnityEngine;

public class EnemyDefenseDemon : Enemy
{
    public GameObject BodyDefense;
    public float DefenseDuration = 6.0f;
    public float GoDefensePercent = 0.3f;
    /// <summary>
    /// This holds the lost-HP fraction at the last defense. It starts at 0, so with the default 0.3
    /// the first defense comes at 30% lost and the next once a further 0.3 has been lost.
    /// </summary>
    protected float _lastDefensePercent;

    protected override void OnHitNotDieDo(Bullet bullet)
    {
        if (GetLoseHPPercent() - _lastDefensePercent >= GoDefensePercent)
        {
            _lastDefensePercent = GetLoseHPPercent();
            if (bullet.gameObject.name == "BulletProtect")
            {
                // A hit from an object named BulletProtect delays the defense by 0.3 s; any other
                // hit defends at once.
                Invoke("DoDefense", 0.3f);
            }
            else
            {
                DoDefense();
            }
        }
    }

    public void DoDefense()
    {
        SAnimator.PlayAnimByName("Defense");
        BodyDefense.SetActive(true);
        BodyMovement.SetMoveSpeedMulti(0.0f);
        if (_collider != null)
        {
            _collider.enabled = false;
        }
        // Turning off simulated takes the rigidbody out of physics, so it has no collisions or
        // triggers until ResumeFromDefense.
        _rgdBody.simulated = false;
        Invoke("ResumeFromDefense", DefenseDuration);
    }

    public void ResumeFromDefense()
    {
        BodyDefense.SetActive(false);
        BodyMovement.SetMoveSpeedMulti(1.0f);
        SAnimator.PlayAnimByName("Walk");
        if (_collider != null)
        {
            _collider.enabled = true;
        }
        _rgdBody.simulated = true;
    }
}
