/*
 * Activating it enlarges the shared center light and hides this ability's normal base display in
 * favor of the bigger one.
 */
using UnityEngine;

public class AbilityCenterLightLv1 : Ability 
{
    public GameObject NormalBaseDisp;
    public GameObject BiggerBaseDisp;

    public override void UseAbility()
    {
        base.UseAbility();

        MonoSingleton<GamePlayCtrl>.Instance.CenterLight.BiggerLight();

        NormalBaseDisp.SetActive(false);
        BiggerBaseDisp.SetActive(true);
    }
}
