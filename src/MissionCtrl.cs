/*
 * Level controller for one numbered mission. Before base setup, it clones that mission's waves
 * under its own transform and fetches its MissionConfig from the shared MissionWaveList. When the
 * level finishes, it hands control to the mission mode.
 */
using UnityEngine;

public class MissionCtrl : LevelCtrl {

    public int MissionNumber = 1;

    public int StarGotInRuntime = 0;

    public string TutorialAtBegin;

    public string TutorialDelay;
    public float TutorialDelaySec;

    public MissionConfig Config;

    public void FillWaves()
    {
        Waves = GamePlayCtrl.Instance.MissionWaves.GetMissionCloneWaves(MissionNumber, transform);
    }

    public void GetConfig()
    {
        Config = GamePlayCtrl.Instance.MissionWaves.GetMissionConfig( MissionNumber );
    }

    public override void PrepareLevel()
    {
        // Both lookups run before base.PrepareLevel, so Waves and Config are already set when the
        // base setup runs.
        FillWaves();
        GetConfig();
        base.PrepareLevel();
    }

    public override void OnLevelFinishDo()
    {
        GamePlayCtrl.Instance.MissionMode.CurrentMissionFinishDo();
    }
}
