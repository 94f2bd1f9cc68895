/*
 * Sets the shadow gun skill's CanUseAutoAim flag, which makes bots spawned afterwards start
 * auto-aim.
 */
using UnityEngine;

public class AbilityShadowAutoAimLv1 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();
        MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.ShadowGun.CanUseAutoAim = true;
    }
}
