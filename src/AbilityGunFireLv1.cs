using UnityEngine;

public class AbilityGunFireLv1 : Ability 
{
    public Gun TheGun;
    public float Duration = 1.5f;

    protected bool _canFire;

    /// <summary>
    /// Opens a firing window of Duration seconds, 1.5 by default. CancelInvoke clears any earlier
    /// stop, so calling it again restarts the full window.
    /// </summary>
    public void StartStopTick()
    {
        _canFire = true;

        CancelInvoke();
        Invoke("StopFireWithTick", Duration);
    }

    /// <summary>
    /// Fires only inside an open window. If either player gun slot has fire type None, the window
    /// closes at once and no shot happens.
    /// </summary>
    public void StartFire()
    {
        if (_canFire == false)
        {
            return;
        }

        if (GamePlayCtrl.Instance.Player.GunPackage.Slot0 != null 
            && GamePlayCtrl.Instance.Player.GunPackage.Slot0.GunFireType == Gun.EGunFireType.None)
        {
            _canFire = false;
        }

        if (GamePlayCtrl.Instance.Player.GunPackage.Slot1 != null
                    && GamePlayCtrl.Instance.Player.GunPackage.Slot1.GunFireType == Gun.EGunFireType.None)
        {
            _canFire = false;
        }

        if (_canFire == false)
        {
            return;
        }

        this.TheGun.Fire();
    }

    public void StopFire()
    {
        this.TheGun.StopFire();
    }

    /// <summary>
    /// Ends the window early or on schedule and cancels any pending stop.
    /// </summary>
    public void StopFireWithTick()
    {
        _canFire = false;
        CancelInvoke();

        this.TheGun.StopFire();
    }
}
