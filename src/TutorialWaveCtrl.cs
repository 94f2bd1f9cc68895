/*
 * When started, this wave requests each configured tutorial with its delay. It then polls every
 * 0.03 seconds for the player's first HP loss and shows the OnInjured tutorial once for the arcade
 * level mode as a whole.
 */
using UnityEngine;

public class TutorialWaveCtrl : WaveCtrl {

    [System.Serializable]
    public class TutorialConf
    {
        public string TutorialName;
        public float TutorialDelay;
    }
    public TutorialConf[] TConfList;

    protected bool _hasPlayerHPLose = false;

    public override void StartWave()
    {
        base.StartWave();

        //check tutorial to show
        if( TConfList!=null)
        {
            for(int i=0; i<TConfList.Length; i++)
            {
                // Entries with empty names are skipped. The rest are all requested at once, each
                // with its own delay.
                if( !string.IsNullOrEmpty(TConfList[i].TutorialName))
                {
                    UICanvas.Instance.TutorialCtrl.ShowTutorial(TConfList[i].TutorialName, TConfList[i].TutorialDelay);
                }
            }
        }

        // Check on injured
        InvokeRepeating("CheckPlayerUPLose", 0, 0.03f);
    }

    public void CheckPlayerUPLose()
    {
        // Any gap between max and current HP counts as a loss. _hasPlayerHPLose stops repeat
        // checks in this wave, and the mode-wide flag keeps later waves from showing the tutorial
        // again.
        if (!_hasPlayerHPLose && GamePlayCtrl.Instance.Player.MaxHP != GamePlayCtrl.Instance.Player.CurrentHP)
        {
            _hasPlayerHPLose = true;

            if (!GamePlayCtrl.Instance.ArcadeLevelMode.HasShowedInjuredInTutorial)
            {
                GamePlayCtrl.Instance.ArcadeLevelMode.HasShowedInjuredInTutorial = true;

                UICanvas.Instance.TutorialCtrl.ShowTutorial("OnInjured", 0);
            }
        }
    }

    public override void OnWaveFinishDo()
    {
        base.OnWaveFinishDo();
    }
}
