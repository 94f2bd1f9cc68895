/*
 * Forwards input to the player and light sector held by GamePlayCtrl.Instance. The static methods
 * serve direct callers. The instance methods do the same work for auto play and add a per-slot
 * fire path. That path records which slots are held, so firing stops only when both are released.
 */
using UnityEngine;

public class PlayerInputCtrl : MonoBehaviour
{

    /// <summary>
    /// Rotates about Z by delta degrees, adding to the current rotation.
    /// </summary>
    public static void Rotate(float delta)
    {
        GamePlayCtrl.Instance.LightSector.transform.Rotate(new Vector3(0, 0, delta));
    }

    public static void Fire()
    {
        GamePlayCtrl.Instance.Player.Fire();
    }

    public static void StopFire()
    {
        GamePlayCtrl.Instance.Player.StopFire();
    }

    public static void SwitchGun()
    {
        GamePlayCtrl.Instance.Player.SwitchGun();
    }

    // Use by auto play
    public void RotateRuntime(float delta)
    {
        GamePlayCtrl.Instance.LightSector.transform.Rotate(new Vector3(0, 0, delta));
    }

    public void FireRuntime()
    {
        GamePlayCtrl.Instance.Player.Fire();
    }

    public void StopFireRuntime()
    {
        GamePlayCtrl.Instance.Player.StopFire();
    }

    public void SwitchGunRuntime()
    {
        GamePlayCtrl.Instance.Player.SwitchGun();
    }

    /// <summary>
    /// Does nothing when the slot cannot fire. Otherwise it switches to the slot, fires, and sets
    /// that slot's held flag. A slot other than 0 or 1 fires without setting any flag.
    /// </summary>
    public void FireGunSlotRuntime(int slot)
    {
        if( GamePlayCtrl.Instance.Player.CanFireAtSlot(slot))
        {
            GamePlayCtrl.Instance.Player.SwitchToGunSlot(slot);
            GamePlayCtrl.Instance.Player.Fire();

            if(slot == 0)
            {
                GamePlayCtrl.Instance.Player.InputFireSlot0Firing = true;
            }else if( slot == 1)
            {
                GamePlayCtrl.Instance.Player.InputFireSlot1Firing = true;
            }
        }
    }

    /// <summary>
    /// Clears this slot's flag, then stops only when neither flag is set. For example, with both
    /// slots held, releasing slot 0 keeps firing until slot 1 is also released.
    /// </summary>
    public void CheckAndStop(int slot)
    {
        if (slot == 0)
        {
            GamePlayCtrl.Instance.Player.InputFireSlot0Firing = false;
        }
        else if (slot == 1)
        {
            GamePlayCtrl.Instance.Player.InputFireSlot1Firing = false;
        }
        if( !GamePlayCtrl.Instance.Player.InputFireSlot0Firing
            && !GamePlayCtrl.Instance.Player.InputFireSlot1Firing )
        {
            GamePlayCtrl.Instance.Player.StopFire();
        }
    }

}
