/*
 * Tutorial wave that adds a NeedCheckStoryFinish flag, read each frame in Update.
 */
using UnityEngine;

public class TutorialFirstLevelWaveCtrl : TutorialWaveCtrl {

    public bool NeedCheckStoryFinish = false;

    public void Update()
    {
        if (NeedCheckStoryFinish)
        {
        }
    }
}
