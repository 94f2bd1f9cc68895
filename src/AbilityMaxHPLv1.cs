/*
 * Raises the player's maximum HP once by calling MaxHPPlus when the ability is used.
 */
using UnityEngine;

//最大生命值提升
public class AbilityMaxHPLv1 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();
        MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHPPlus();
    }
}
