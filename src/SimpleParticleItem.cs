/*
 * Plays a particle system and, after its main duration plus AddtionDelay and a 0.1 second margin,
 * stops it and returns the object to its pool when a PoolItemTag is present.
 */
using UnityEngine;

public class SimpleParticleItem : MonoBehaviour
{
    public ParticleSystem PS;
    public float AddtionDelay = 0; 
    
    public void Awake()                                  
    {                                                                             
        if (PS == null)
        {
            PS = GetComponent<ParticleSystem>();            
        }
        
    }

    public void PlayParticle()
    {
        PS.Play();
        // With a 2 second duration and no added delay, Recycle runs after 2.1 seconds.
        Invoke("Recycle", PS.main.duration + AddtionDelay + 0.1f);
    }
    public void Recycle()
    {
        PS.Stop();
        PoolItemTag tag = GetComponent<PoolItemTag>(); 
        if (tag != null)
        {
            tag.RecycleMe();
        }                        
    }
}
