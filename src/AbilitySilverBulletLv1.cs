/*
 * Switches the player's rifle to the "SilverBullet" bullet with attack 275, then adds one to the
 * silver-bullet use count in the runtime statistics.
 */
using UnityEngine;

public class AbilitySilverBulletLv1 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();

        MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Rifle.BulletName = "SilverBullet";
        MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Rifle.Att = 275;

        // 破解一个成就
        MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(
            GameStatistic.EItem.AbilitySilverBulletUseCnt, 1);
    }
}
