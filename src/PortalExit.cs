using UnityEngine;

/// <summary>
/// Where enemies come out of a Portal. Wrap is the pivot at the arena centre that Portal turns.
/// </summary>
public class PortalExit : MonoBehaviour {

    public Transform Wrap;
}
