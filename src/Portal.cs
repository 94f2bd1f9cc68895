/*
 * On each enable, places the entry at a random angle and the exit 100 to 180 degrees away from it,
 * in a random direction.
 */
using UnityEngine;

public class Portal : MonoBehaviour {

    public PortalEntry Entry;
    public PortalExit Exit;

    public void OnEnable()
    {
        float entryAngle = Random.Range(0f, 360f);
        Entry.Wrap.Rotate(new Vector3(0, 0, entryAngle));

        float deltaAngle = Random.Range(100f, 180f);
        // The exit copies the entry's local rotation first, so its random offset is measured from
        // the entry.
        Exit.Wrap.localRotation = Entry.Wrap.localRotation;
        if ( RandomUtil.RandomBool() )
        {
            Exit.Wrap.Rotate(new Vector3(0, 0, deltaAngle));
        }else
        {
            Exit.Wrap.Rotate(new Vector3(0, 0, -deltaAngle));
        }
    }
}
