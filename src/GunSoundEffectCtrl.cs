/*
 * Plays gun shot audio. The first shot uses a dedicated sound; later shots use one of several
 * sources, picked at random or in a cycle, followed by a randomly chosen clip change sound.
 */
using UnityEngine;

public class GunSoundEffectCtrl : MonoBehaviour {

    public enum EFetchStyle
    {
        Random,
        Sequence,
    }

    public AudioSource FirstShotSound;
    public AudioSource[] OtherShotSounds;
    public EFetchStyle ShotSoundPlayStyle;
    private int _shotPlayIdx;

    public AudioSource[] ClipChangeSounds;
    public float ClipChangeSoundDelay = 0.2f;

    public void PlayShotSound( bool isFirst = false)
    {
        if( isFirst && FirstShotSound!=null)
        {
            // Calling Stop before Play restarts the source from its start when shots come faster
            // than the clip length.
            FirstShotSound.Stop();
            FirstShotSound.Play();
            return;
        }

        if (OtherShotSounds != null && OtherShotSounds.Length > 0)
        {
            int idx = 0;
            if( ShotSoundPlayStyle == EFetchStyle.Random)
            {
                idx = RandomUtil.RandomIdx(OtherShotSounds.Length);
            }
            else if( ShotSoundPlayStyle == EFetchStyle.Sequence)
            {
                // Sequence mode walks the array and wraps, so with 3 sources the order is 0,1,2,0.
                // The position is kept between calls in _shotPlayIdx.
                idx = _shotPlayIdx;
                _shotPlayIdx++;
                if( _shotPlayIdx >= OtherShotSounds.Length )
                {
                    _shotPlayIdx = 0;
                }
            }

            OtherShotSounds[idx].Stop();
            OtherShotSounds[idx].Play();

            // play clip change sound
            if (ClipChangeSounds!= null && ClipChangeSounds.Length>0)
            {
                // The clip change sound plays only after a regular shot, since the first-shot path
                // returns early. It starts ClipChangeSoundDelay seconds later.
                idx = RandomUtil.RandomIdx(ClipChangeSounds.Length);
                ClipChangeSounds[idx].Stop();
                ClipChangeSounds[idx].PlayDelayed(ClipChangeSoundDelay);
            }
        }
    }
}
