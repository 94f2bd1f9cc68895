using UnityEngine;

/// <summary>
/// Where enemies go into a Portal. Wrap is the pivot at the arena centre that Portal turns. An
/// enemy touching the entry has its wrap turned by the angle from entry to exit, so it goes on at
/// the same distance from the player but from the exit's side.
/// </summary>
public class PortalEntry : MonoBehaviour {

    public Transform Wrap;

    protected void OnTriggerEnter2D(Collider2D collision)
    {
        Enemy enemy = collision.GetComponent<Enemy>();
        if (enemy != null && enemy.GetWrap() != null)
        {
            float delta = GetComponentInParent<Portal>().Exit.Wrap.eulerAngles.z - Wrap.eulerAngles.z;
            enemy.GetWrap().transform.Rotate(new Vector3(0, 0, delta));
        }
    }
}
