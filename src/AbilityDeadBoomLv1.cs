/*
 * Tracks a boom that becomes ready on activation and re-arms itself after a cooldown. UseBoom and
 * CheckReadyAndUseIt both clear the ready flag and schedule SetReady after GetCD seconds, 20 by
 * default. CheckReadyAndUseIt also reports whether the boom was taken. Subclasses can override
 * GetAtt (600) and GetCD.
 */
using UnityEngine;

public class AbilityDeadBoomLv1 : Ability 
{
    protected bool _isBoomReady;

    public override void UseAbility()
    {
        base.UseAbility();

        SetReady();
    }

    public virtual int GetAtt()
    {
        return 600;
    }

    public virtual float GetCD()
    {
        return 20f;
    }


    public bool IsBoomReady()
    {
        return _isBoomReady;
    }


    protected void SetReady()
    {
        _isBoomReady = true;
    }


    public void UseBoom()
    {
        if (_isBoomReady == true)
        {
            _isBoomReady = false;

            // Invoke finds SetReady by its name, so renaming that method stops the re-arm.
            Invoke("SetReady", GetCD());
        }
    }

    public bool CheckReadyAndUseIt()
    {
        if (_isBoomReady == true)
        {
            _isBoomReady = false;

            Invoke("SetReady", GetCD());

            return true;
        }

        return false;
    }
}
