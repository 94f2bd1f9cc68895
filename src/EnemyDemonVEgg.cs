/*
 * Egg enemy that breaks open when its children spawn: it plays the broken animation, sound and
 * particle, drops to one HP, and kills itself DeathAfterBrokenDuration seconds later unless it
 * dies first.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyDemonVEgg : EnemyMotherAndChildren
{
    public enum EAction
    {
        Integral        = 0,        
        Broken = 1,     
    }  
    
    public EAction Action;
    public string SoundOnBroken;
    public string PSEffectOnBroken;
    public Transform PSEPosition;
    public float DeathAfterBrokenDuration = 4.0f;
    
    protected override void Start ()
    {
        base.Start();
        // Cleared after the base Start has run, so the egg is left with no wrapper.
        TheWrap = null;
    }

    public override void SpawnChildrenAndWrapAfterDelay ()
    {
        // A dead egg neither breaks nor spawns.
        if (HasDead() == true)
        {
            return;
        }
        
        base.SpawnChildrenAndWrapAfterDelay();
        Action = EAction.Broken;
        SAnimator.PlayAnimByName("Broken");   
        // The broken shell is left with exactly one HP.
        _hpCurrent = 1;

        
        if (string.IsNullOrEmpty(SoundOnBroken) == false)
        {
             MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(SoundOnBroken);
        }        
        
        
        if (string.IsNullOrEmpty(PSEffectOnBroken) == false)
        {
            SimpleParticleItem psitem = MonoSingleton<GamePlayCtrl>.Instance.PlayObjMgr.GetParticleByFullName(PSEffectOnBroken,  MonoSingleton<GamePlayCtrl>.Instance.GamePlay.transform);
	        if (psitem != null)
	        {
	            psitem.transform.position =  PSEPosition.position;
	            psitem.PlayParticle();
	        }
        }
        Invoke("DeathAfterBroken", DeathAfterBrokenDuration);  
    }
    
    public void DeathAfterBroken()
    {
        // This check prevents a second OnDead when the egg was killed during the wait; null is
        // passed because no bullet caused this death.
        if (HasDead() == false)
        {
            OnDead(null);       
        }
    }

}
