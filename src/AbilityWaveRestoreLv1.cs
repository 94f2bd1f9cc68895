/*
 * Sets the per-wave HP restore rate on the arcade and endless modes, and can show a heart effect
 * that hides itself four seconds later.
 */
using UnityEngine;
public class AbilityWaveRestoreLv1 : Ability
{
    /// <summary>
    /// 波次回血爱心？
    /// </summary>
    public GameObject HeartEffect;

    public int RestoreRate = 15;

    public int GetRate()
    {
        return this.RestoreRate;
    }

    public void PlayHeartEffect()
    {
        this.HeartEffect.SetActive(true);
        Invoke("CloseHeartEffect", 4f);
    }

    public void CloseHeartEffect()
    {
        this.HeartEffect.SetActive(false);
    }

    public override void UseAbility()
    {
        base.UseAbility();
        // Both level modes get the same value, 15 unless it is changed in the Inspector.
        MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.WaveStartRestoreHPRate = GetRate();
        MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.WaveStartRestoreHPRate = GetRate();
    }
}
