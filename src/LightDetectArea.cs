/*
 * An empty marker component that EnemyBigGhost trigger checks look for.
 */
using UnityEngine;

public class LightDetectArea : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
