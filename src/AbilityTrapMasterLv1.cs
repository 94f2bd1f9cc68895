/*
 * Starts TrapGun firing when used and stops it when discarded. Each shot event turns the gun by a
 * random Z angle between 0 and 360 degrees, so successive shots leave in different directions;
 * TrapGun must be assigned before use.
 */
using UnityEngine;

public class AbilityTrapMasterLv1 : Ability
{
    public Gun TrapGun;

    public float FrozeTime = 3.0f;

    public override void UseAbility()
    {
        base.UseAbility();

        TrapGun.OnBulletShotEvt = RotateGun;
        TrapGun.Fire();
    }

    protected void RotateGun()
    {
        TrapGun.transform.Rotate(
            new Vector3(0f, 0f, Random.Range(0f, 360f)));
    }

    public override void DiscardAbility()
    {
        base.DiscardAbility();
        TrapGun.StopFire();
    }
}
