/*
 * Item whose effect runs the ability a subclass returns from GetAbility, records this item in the
 * player's log, then clears its new-unlock mark.
 */
using UnityEngine;

public class AbilityItem : UpgradeAbleItem
{
    public AbilityItem() {
    }

    public virtual Ability GetAbility() {
        return null;
    }

    public override void RunEffect() {
        Ability ability = GetAbility();
        if (ability == null)
        {
            Debug.LogError("can not find ability item to use");
        }
        ability.UseAbility();
        GamePlayCtrl.Instance.Player.AddAbilityItemToLogList(this);

        CheckAndSetNotNewUnlocked();
    }
}
