/*
 * A Bullet subtype that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class BombBullet : Bullet
{
    
}
