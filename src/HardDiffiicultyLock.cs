/// <summary>
/// Hard difficulty: unlocked the first time Normal is cleared (ArcadeLevelModeCtrl), checked by the
/// Hard option's lock area.
/// </summary>
public class HardDiffiicultyLock : GameContentLock
{
    public override string GetUnlockTipLocalLan() {
        return JsonLocalization.GetLanText("lcktip_hard_difficulty");
    }

    public override string GetUnlockedTipLocalLan() {
        return JsonLocalization.GetLanText("unlcktip_hard_difficulty");
    }
}
