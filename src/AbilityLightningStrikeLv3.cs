/*
 * Same upgrade route as Lv2 but stronger: the Lv1 lightning strike object gets attack 300 and
 * interval 3, then StartRun is called on it.
 */
using UnityEngine;

// 雷电照射Lv3
public class AbilityLightningStrikeLv3 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();

        //升级一级
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.LightningStrikeLv1.Gun.Att = 300;
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.LightningStrikeLv1.Interval
            = 3f;
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.LightningStrikeLv1.StartRun();
    }
}
