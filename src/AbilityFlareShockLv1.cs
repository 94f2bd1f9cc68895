/*
 * Adds no behavior of its own; activating it only runs the base Ability's UseAbility.
 */
using UnityEngine;

public class AbilityFlareShockLv1 : Ability 
{
    public override void UseAbility()
    {
        base.UseAbility();
    }
}
