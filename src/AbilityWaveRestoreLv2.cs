/*
 * On use, discards the level-one wave restore ability and sets both arcade and endless modes'
 * wave-start HP restore rate to RestoreRate, 30 by default.
 */
using UnityEngine;

public class AbilityWaveRestoreLv2 : Ability
{
    public int RestoreRate = 30;

    public int GetRate()
    {
        return RestoreRate;
    }

    public override void UseAbility()
    {
        base.UseAbility();
        GamePlayCtrl.Instance.Player.AbilityPacakge.WaveRestoreLv1.DiscardAbility();
        GamePlayCtrl.Instance.ArcadeLevelMode.WaveStartRestoreHPRate = GetRate();
        GamePlayCtrl.Instance.EndlessLevelMode.WaveStartRestoreHPRate = GetRate();
    }
}
