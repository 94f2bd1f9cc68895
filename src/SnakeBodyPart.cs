/*
 * Holds the point that the next snake segment moves toward.
 */
using UnityEngine;

public class SnakeBodyPart : MonoBehaviour
{
    public Transform ToFollowPoint;
}
