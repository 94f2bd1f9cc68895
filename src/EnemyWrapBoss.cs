/*
 * Adds nothing to EnemyWrapBase; BossWolfKing rotates it to aim dashes.
 */
using UnityEngine;

public class EnemyWrapBoss : EnemyWrapBase
{
}
