using UnityEngine;

/// <summary>
/// Plays one child AudioSource at a time, looked up by child object name.
/// </summary>
public class GameBGMCtrl : MonoSingleton<GameBGMCtrl>
{

    public AudioSource CurrentPlay;

    /// <summary>
    /// 配合 ToggleBGMMute.cs 修改BGM的Mute
    /// </summary>
    public void CheckMuteCurrent() {
        if (CurrentPlay == null)
        {
            return;
        }

        // Reads the saved mute flag each time, so a change made from the options toggle applies on
        // the next call.
        if (ToggleBGMMute.IsBGMMute())
        {
            CurrentPlay.mute = true;
        }
        else
        {
            CurrentPlay.mute = false;
        }
    }

    public void PlayBGMByName(string name, bool loop=true) {

        Transform t = transform.Find(name);
        if (t == null)
        {
            Debug.LogWarning("BGM can not find : " + name);
            return;
        }
        AudioSource bgm = t.GetComponent<AudioSource>();
        if (bgm == null)
        {
            Debug.LogWarning("BGM can not find : " + name);
            return;
        }

        // Asking for the track already playing does not restart it; only the mute state is
        // rechecked. The same track once stopped or ended is played again.
        if (CurrentPlay != bgm || !CurrentPlay.isPlaying)
        {
            StopCurrentPlay();
            CurrentPlay = bgm;

            CurrentPlay.loop = loop;
            CurrentPlay.Play();
        }

        // Mute is applied after Play so a newly started track also follows the saved switch.
        CheckMuteCurrent();
    }
    
    public void StopCurrentPlay() {
        if (CurrentPlay != null)
        {
            CurrentPlay.Stop();
        }
    }
}
