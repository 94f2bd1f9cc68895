/*
 * Implements IBodyMovement with no motion. The speed multiplier always reads 1.
 */
using UnityEngine;

public class NoMovement : MonoBehaviour, IBodyMovement
{
    public void SetMoveSpeedMulti(float multi)
    {
    }
	public float GetMoveSpeedMulti()
    {
		return 1;
    }
    public void StartMove()
    {
    }
    public void StopMove()
    {
    }
}
