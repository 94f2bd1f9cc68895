/*
 * Declares no members of its own, so it behaves exactly as EnemyGoBack.
 */
using UnityEngine;

public class EnemyMoneyStar : EnemyGoBack
{
}
