/*
 * An Enemy subclass that adds no members, so it behaves entirely as Enemy.
 */
using UnityEngine;

public class ProtectBar : Enemy
{
}
