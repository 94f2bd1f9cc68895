/*
 * Runs an enemy through a repeating cycle: a DOTween move down to a random local Y, a spawn
 * animation, a move back up to FlyOutTo, then a random pause before the next move down. FlyIn's
 * tween completes into SpawnAnim. DoSpawn, once called, spawns children through the base class and
 * calls FlyOut. FlyOut's tween completes into DelayFlyIn, which schedules FlyIn by Invoke.
 * FlyTween is shared by both moves and by the pause on a forced hit, and OnDead pauses it and
 * cancels pending invokes.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyDemonV : EnemyMotherAndChildren
{
    public enum EAction
    {
        FlyIn           = 0,
        Spawn           = 1,
        FlyOut 	        = 2,     
    }  
	
    public EAction Action;
    
    public float    FlyOutTo    = 6.3f;
    public float    FlyInMinY   = 2.5f;
    public float    FlyInMaxY   = 4.5f;
    
    public float    FlyInDelayMin   = 1.2f;
    public float    FlyInDelayMax   = 2f;    
    
    public float    FlyInDuration   = 1.0f;
    public float    FlyOutDuration  = 1.0f;
    
    public float    BackAngelMin    = 150;
    public float    BackAngelMax    = 210;
    
    public Tweener  FlyTween;
    
    public int   SpawnMaxCnt        = 999;
    protected int  _hasSpawned    = 0;

    protected override void Start ()
    {
        base.Start();
        FlyIn();
    }
    
    public void FlyIn()
    {
        Action                              = EAction.FlyIn;
        
        // Turned back on on every fly-in, because DelayFlyIn switches them off while the demon is
        // away.
        _collider.enabled                   = true;
        _rgdBody.simulated                  = true;
        
        float randomAngle                   = Random.Range(BackAngelMin, BackAngelMax);
        // The wrapper takes the light sector's angle plus a random offset; with the defaults of
        // 150 to 210 degrees, the entry direction lies within 30 degrees of the side opposite the
        // sector.
        TheWrap.transform.localEulerAngles  = MonoSingleton<GamePlayCtrl>.Instance.LightSector.transform.localEulerAngles + new Vector3(0, 0, randomAngle);
 
        float dest = Random.Range(FlyInMinY, FlyInMaxY);
        FlyTween = transform.DOLocalMoveY(dest, FlyInDuration).OnComplete(SpawnAnim);
        SAnimator.PlayAnimByName("FlyIn");        
    }
    
    public void SpawnAnim()
    {
        Action  = EAction.Spawn;
        SAnimator.PlayAnimByName("Spawn");
    }
    
    public void DoSpawn()
    {
        // The count is raised before FlyOut, so DelayFlyIn at the end of this cycle already sees
        // the new total.
        SpawnChildrenAndWrap();
        ++_hasSpawned;
        FlyOut();       
    }    
    
    public void FlyOut()
    {
        Action = EAction.FlyOut;
        FlyTween = transform.DOLocalMoveY(FlyOutTo, FlyOutDuration).OnComplete(DelayFlyIn);             
        SAnimator.PlayAnimByName("FlyOut");        
    }
    
    public void DelayFlyIn()
    {
        _collider.enabled   = false;
        _rgdBody.simulated  = false;      
        
        // With SpawnMaxCnt 999, the demon keeps cycling until it has spawned 999 times; then its
        // parent object is destroyed instead of scheduling another FlyIn.
        if (_hasSpawned >= SpawnMaxCnt)
        {
            Destroy(transform.parent.gameObject);
            return;
        }
        
        float delay = Random.Range(FlyInDelayMin, FlyInDelayMax); 
        Invoke("FlyIn", delay);         
    }
    
    
    protected override void OnBulletForceHitDo (Bullet bullet)
    {
        // A forced hit freezes the running tween for the bullet's ResumeSec, and ResumePausedTween
        // then plays it on; a tween that isn't playing is left alone.
        if (FlyTween != null && FlyTween.IsPlaying() == true)
        {
            FlyTween.Pause();
            Invoke("ResumePausedTween", bullet.BForce.ResumeSec);
        }
    }
    
    public void ResumePausedTween()
    {
        FlyTween.Play();
    }


    public override void OnDead (Bullet bullet)
    {
        base.OnDead(bullet);
        if (FlyTween != null)
        {
            FlyTween.Pause();
        }
        
        // Drops any pending FlyIn or ResumePausedTween, so a dead demon neither flies back nor
        // resumes its move.
        CancelInvoke();
    }    
}
