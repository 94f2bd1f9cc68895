/*
 * Holds an Enemy for a wrapper object and finds it among its children when it is not assigned.
 */
using UnityEngine;

public class EnemyWrapBase : MonoBehaviour
{
    public Enemy TheEnemy;

    public EnemyWrapBase EXOne;
    public int EXPercent = 10;

    protected void Awake()
    {
        if(TheEnemy == null)
        {
            TheEnemy = transform.GetComponentInChildren<Enemy>();
        }
    }
}
