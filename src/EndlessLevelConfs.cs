/*
 * Finds configuration components on named children of this object's transform. GetPickConf chooses
 * a child group by the current endless sub-mode and a grandchild by level band. GetLevelRewardConf
 * always reads one fixed path. Both return null when the grandchild or its component is missing.
 */
using UnityEngine;

public class EndlessLevelConfs : MonoBehaviour
{
    public ArcadeLevelPickConf GetPickConf(int level)
    {
        var subModeName = string.Empty;
        var diffi = string.Empty;

        if(GamePlayCtrl.Instance.EndlessLevelMode.SubMode == EndlessLevelModeCtrl.ESubMode.Arcade)
        {
            subModeName = "EndlessArcadePickConf";

            // Arcade levels below 4 each have their own child (level 2 reads "Level_2"). Levels 4
            // through 9 share "Level_Mid", and 10 and up use "Level_High".
            if(level < 4)
            {
                diffi = "Level_" + level;
            }
            else if(level < 10)
            {
                diffi = "Level_Mid";
            }
            else
            {
                diffi = "Level_High";
            }
        }
        else if(GamePlayCtrl.Instance.EndlessLevelMode.SubMode == EndlessLevelModeCtrl.ESubMode.RandomRun)
        {
            subModeName = "EndlessRandomRunPickConf";

            // RandomRun has no per-level entries: below 10 it reads "Level_Mid", otherwise
            // "Level_High".
            if (level < 10)
            {
                diffi = "Level_Mid";
            }
            else
            {
                diffi = "Level_High";
            }
        }

        var subTrans = this.transform.Find(subModeName);
        var pickTrans = subTrans.Find(diffi);
        if(pickTrans != null)
        {
            var pick = pickTrans.GetComponent<ArcadeLevelPickConf>();
            if(pick != null)
            {
                return pick;
            }
        }

        return null;
    }

    /// <summary>
    /// The level argument is not read, so every level gets the same reward configuration.
    /// </summary>
    public ArcadeLevelRewardConf GetLevelRewardConf(int level)
    {
        var subModeName = "ArcadeLevelRewardConf";
        var diffi = "Level_Reg";

        var subTrans = this.transform.Find(subModeName);
        var pickTrans = subTrans.Find(diffi);
        if (pickTrans != null)
        {
            var pick = pickTrans.GetComponent<ArcadeLevelRewardConf>();
            if (pick != null)
            {
                return pick;
            }
        }

        return null;
    }
}
