/*
 * Same boom as level 1; activating it only runs the inherited UseAbility.
 */
using UnityEngine;

public class AbilityDeadBoomLv2 : AbilityDeadBoomLv1 
{
    public override void UseAbility()
    {
        base.UseAbility();
    }
}
