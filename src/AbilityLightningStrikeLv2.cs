/*
 * Upgrades the shared Lv1 lightning strike instead of running its own: its gun attack becomes 250
 * and its interval 6, then StartRun is called on it.
 */
using UnityEngine;

// 雷电照射Lv2
public class AbilityLightningStrikeLv2 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();

        //升级一级
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.LightningStrikeLv1.Gun.Att = 250;
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.LightningStrikeLv1.Interval
            = 6f;
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.LightningStrikeLv1.StartRun();
    }
}
