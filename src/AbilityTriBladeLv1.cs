/*
 * Fires the tri-blade gun once, after a configurable delay; stopping cancels any pending shot and
 * stops the gun.
 */
using UnityEngine;
public class AbilityTriBladeLv1 : Ability
{
    public float Delay = 1f;

    public Gun TriBladeGun;

    public void StartFire()
    {
        Invoke("Fire", this.Delay);
    }

    protected void Fire()
    {
        this.TriBladeGun.Fire();
    }

    public void StopFire()
    {
        CancelInvoke();
        this.TriBladeGun.StopFire();
    }
}
