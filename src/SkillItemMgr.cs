/*
 * Builds the full skill item list in a fixed order on every call and, when asked, filters it by
 * each item's own HasUnlocked check. Each call returns a fresh list that the caller may change.
 */
using System.Collections.Generic;

/// <summary>
/// Every skill item of the game, one new instance each; onlyOwned keeps the unlocked ones.
/// </summary>
public static class SkillItemMgr
{
    public static List<SkillItem> GetAllSkillItem(bool onlyOwned = false)
    {
        // This order is the order callers see; the list holds 23 items, and each call makes new
        // objects for all of them.
        List<SkillItem> all = new List<SkillItem>
        {
            new SIFlashLight(), new SICircularSaw(), new SIAlugen(), new SIShockWave(),
            new SIFastShooting(), new SISoulExplosion(), new SIBackLight(), new SIMirrorGun(),
            new SIDoubleGun(), new SIGodMode(), new SILaserCannon(), new SIRotateMachineGun(),
            new SILandMineCircle(), new SIWebGun(), new SITriBladeGun(), new SIElectricFence(),
            new SISwordSlash(), new SIAttUp(), new SILightningBall(), new SITraps(),
            new SISpikedTraps(), new SIShadowGun(), new SIBigRoundExplosion()
        };
        if (onlyOwned)
        {
            // RemoveAll keeps the relative order, so owned items follow the same sequence, and the
            // list is empty when nothing is unlocked.
            all.RemoveAll(si => !si.HasUnlocked());
        }
        return all;
    }
}
