using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 玩家自动瞄准侦测区域: a trigger around the player that keeps the enemies and enemy body parts
/// inside it, like ShadowBotAutoAimArea does for the shadow bot.
/// </summary>
public class AutoAimDetectArea : MonoBehaviour {

    private List<Transform> _inAreaTrans = new List<Transform>();

    /// <summary>
    /// The one nearest the world origin, where the player stands; null when none is inside.
    /// Destroyed entries are dropped first.
    /// </summary>
    public Transform GetAutoAimTarget()
    {
        _inAreaTrans.RemoveAll(t => t == null);

        Transform nearest = null;
        float minDistance = 99999;
        for (int i = 0; i < _inAreaTrans.Count; i++)
        {
            if (_inAreaTrans[i].position.magnitude < minDistance)
            {
                minDistance = _inAreaTrans[i].position.magnitude;
                nearest = _inAreaTrans[i];
            }
        }
        return nearest;
    }

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        Transform target = GetAimableTrans(collision);
        if (target != null)
        {
            _inAreaTrans.Add(target);
        }
    }

    protected void OnTriggerExit2D(Collider2D collision)
    {
        Transform target = GetAimableTrans(collision);
        if (target != null)
        {
            _inAreaTrans.Remove(target);
        }
    }

    protected Transform GetAimableTrans(Collider2D collision)
    {
        Enemy enemy = collision.gameObject.GetComponent<Enemy>();
        if (enemy != null)
        {
            return enemy.transform;
        }
        EnemyBodyPart part = collision.gameObject.GetComponent<EnemyBodyPart>();
        if (part != null)
        {
            return part.transform;
        }
        return null;
    }
}
