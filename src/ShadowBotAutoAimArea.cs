/*
 * Tracks the enemies and enemy body parts inside its trigger. Every 0.1 seconds from Start, it
 * points the owning ShadowBot's copied gun at the nearest one, or at the bot's original target
 * when none remain. Enter and exit events add and remove transforms, and destroyed ones are pruned
 * on each refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowBotAutoAimArea : MonoBehaviour {

    public ShadowBot Owner;

    /// <summary>
    /// The same transform can appear twice if it enters twice, and each exit removes only one copy.
    /// </summary>
    private List<Transform> _findMinTrans = new List<Transform>();

    public void Start ()
    {
        // Polling starts with no delay. StartAutoAim assigns Owner before activating this object,
        // so Owner is already set at that point.
        InvokeRepeating("RefreshAimTarget", 0, 0.1f);
    }

    public void RefreshAimTarget()
    {
        // clean null
        for (int i = 0; i < _findMinTrans.Count; i++)
        {
            // Unity's overloaded null test catches destroyed transforms. The i-- keeps the scan
            // from skipping the element that shifts into the removed slot.
            if (_findMinTrans[i] == null || _findMinTrans[i].gameObject == null )
            {
                _findMinTrans.Remove(_findMinTrans[i]);
                i--;
            }
        }

        if (_findMinTrans.Count == 0)
        {
            Owner.CopyGun.ShootTarget = Owner.CopyGunOrgTarget;
            return;
        }

        // The search starts from a distance of 99999. If every target is farther than that,
        // minTransIdx stays 0 and the first target is used.
        float minDistance = 99999;
        int minTransIdx = 0;
        for (var i = 0; i < _findMinTrans.Count; i++)
        {
            if (_findMinTrans[i] != null)
            {
                // The distance is from the bot, so the target nearest the bot is picked.
                if ((_findMinTrans[i].position - Owner.transform.position).magnitude < minDistance)
                {
                    minDistance = (_findMinTrans[i].position - Owner.transform.position).magnitude;
                    minTransIdx = i;
                }
            }
        }

        Owner.CopyGun.ShootTarget = _findMinTrans[minTransIdx];
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        Enemy enemy = collision.gameObject.GetComponent<Enemy>();
        if (enemy != null)
        {
            _findMinTrans.Add(enemy.transform);
            return;
        }

        EnemyBodyPart part = collision.gameObject.GetComponent<EnemyBodyPart>();
        if (part != null)
        {
            _findMinTrans.Add(part.transform);

            return;
        }
    }

    protected void OnTriggerExit2D(Collider2D collision)
    {
        Enemy enemy = collision.gameObject.GetComponent<Enemy>();
        if (enemy != null)
        {
            _findMinTrans.Remove(enemy.transform);
            return;
        }

        EnemyBodyPart part = collision.gameObject.GetComponent<EnemyBodyPart>();
        if (part != null)
        {
            _findMinTrans.Remove(part.transform);

            return;
        }
    }

}
