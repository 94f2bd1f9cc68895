/*
 * Plays one of several audio sources, picked at random or in round-robin order, either directly or
 * through per-sound object pools. Pooled playback builds one pool per source under this object on
 * first use, fetches a clone under the runtime parent created in Awake, and schedules its
 * recycling after the clip's length. Direct playback restarts the chosen source itself, cutting
 * off any earlier play of it.
 */
using System;
using UnityEngine;

public class CommSoundFXCtrl : MonoBehaviour
{    
    public enum EFetchStyle
    {
        Random = 0,
        Sequence = 1,
    }
    public AudioSource[] Sounds;
    public EFetchStyle ShotSoundPlayStyle = EFetchStyle.Random;
    /// <summary>
    /// Next index for Sequence mode; it wraps to zero after the last sound, so with three sounds
    /// the order is 0, 1, 2, 0.
    /// </summary>
    int _shotPlayIdx = 0;
    protected GamePlayObjPool[] Pools = null;
    protected Transform CloneRuntimeParent;

    protected void Awake()
    {
        // init parent
        var parentObj = new GameObject("CloneRuntimeParent");
        parentObj.transform.SetParent(transform);
        CloneRuntimeParent = parentObj.transform;
    }

    public void PlaySound(bool useClone = false)
    {
        int idx = 0;
        if (ShotSoundPlayStyle == EFetchStyle.Random)
        {
            idx = RandomUtil.RandomIdx(Sounds.Length, false);
        }
        else if (ShotSoundPlayStyle == EFetchStyle.Sequence)
        {
            idx = _shotPlayIdx;
            _shotPlayIdx++;
            if (_shotPlayIdx >= Sounds.Length)
            {
                _shotPlayIdx = 0;
            }
        }

        if (useClone)
        {
            // Pools are built on the first pooled play, so index idx maps to the pool whose
            // template is Sounds[idx].
            InitPools();
            var fetched = Pools[idx].Fetch(CloneRuntimeParent);
            if (fetched == null)
            {
                Debug.LogError("fetched a null");
                return;
            }
            var audioSource = fetched.GetComponent<AudioSource>();
            var autoRecycle = fetched.GetComponent<AutoDelayRecyle>();
            // A fresh clone gets its recycle delay set once from its clip length; reused clones
            // keep the delay they already have.
            if (autoRecycle == null)
            {
                fetched.gameObject.AddComponent(typeof(AutoDelayRecyle));
                autoRecycle = fetched.GetComponent<AutoDelayRecyle>();
                autoRecycle.DelayTime = audioSource.clip.length;
            }
            audioSource.Play();
            autoRecycle.StartDelayRecycle();
        }
        else
        {
            Sounds[idx].Stop();
            Sounds[idx].Play();
        }
    }

    protected void InitPools()
    {
        if (Pools == null || Pools.Length == 0)
        {
            Pools = new GamePlayObjPool[Sounds.Length];

            for (int i = 0; i < Sounds.Length; i++)
            {
                var poolObj = new GameObject("Pool" + i);
                poolObj.transform.SetParent(transform);
                poolObj.AddComponent(typeof(GamePlayObjPool));
                var pool = poolObj.GetComponent<GamePlayObjPool>();
               
                pool.Template = Sounds[i].gameObject;

                Pools[i] = pool;
            }
        }
    }
}
