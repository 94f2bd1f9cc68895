/// <summary>
/// The equipment button of the mission panel: open once the first page of ten missions is done.
/// </summary>
public class MissionEquipLock : GameContentLock
{
    public override bool HasUnlocked() {
        return MissionModeCtrl.GetMaxCompletedLevel() >= 10;
    }
}
