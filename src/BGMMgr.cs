/*
 * Plays background music by name. Awake starts the "Comm01" track, and PlayBGM stops the current
 * source before playing the new one. An unknown name gets null from GetBGMByName and leaves
 * playback untouched.
 */
using UnityEngine;

public class BGMMgr : MonoBehaviour
{
    public AudioSource Comm01BGM;

    public AudioSource CurrentPlay;

    public AudioSource GetBGMByName(string name)
    {
        switch (name)
        {
            case "Comm01":
                return Comm01BGM;
            default:
                return null;
        }
    }

    public void PlayBGM(string name)
    {
        var target = GetBGMByName(name);
        if (target != null)
        {
            if (CurrentPlay != null)
            {
                CurrentPlay.Stop();
            }
            CurrentPlay = target;
            CurrentPlay.Play();
        }
    }

    public void Awake()
    {
        PlayBGM("Comm01");
    }
}
