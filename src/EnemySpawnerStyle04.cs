/*
 * Pooled spawner that, once started, fetches an enemy every MinInterval to MaxInterval seconds
 * until TotalAmount are out, choosing a spawn point at random or in turn. Each fetched object is
 * rotated toward its spawn point's direction from the origin, while its enemy sits at that point's
 * distance along local Y. StartSpawn, a SpawnNext chain that reschedules itself through Invoke,
 * and StopSpawn share State and _hasSpawnAmount. Finishing raises OnFinish and bumps FinishCnt,
 * which HasFinished reads.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// FactoryNoAlloc & Aandom out Point Index
/// </summary>
public class EnemySpawnerStyle04 : GamePlayObjPool, IEnemySpawner 
{
    public enum EState
    {
        Idle    = 0,     
        Spawning     = 1,     
    }   
	public EState State;
    public bool StartAtEnabled;
    public Transform PlayRuntimeParent;
    
    public Transform[] RelSpawnPoints;
    public enum ERelPointsStyle
    {
        Random     	= 0,
		Seq			= 1,        
    }  
    
    public int      EnemyID;
	public float    MinInterval     = 0.1f;
    public float    MaxInterval     = 3.0f;
	public int 	    TotalAmount     = 100; 
	public float    SpawnStartDelay = 0;
	
    public int FinishCnt                 = 0;
	public bool WithDifferentiation      = false;
	protected int  _hasSpawnAmount       = 0;
	public ERelPointsStyle RelPointsStyle;
	
    public string SpawnSound;
    public string SpawnFXName;
    public bool   ShouldCleanStartThings= false;

	protected int  _idx  = 0;


	protected override void Awake()
	{
        base.Awake();           
        if (PlayRuntimeParent == null)
        {
            PlayRuntimeParent = MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform;
        }
        

        // Without configured points, every direct child becomes a spawn point, in child order,
        // which is also the order Seq mode uses.
        if (RelSpawnPoints == null || RelSpawnPoints.Length == 0)
        {
            RelSpawnPoints = new UnityEngine.Transform[transform.childCount];
            for (int i = 0; i < transform.childCount; ++i)
            {
                RelSpawnPoints[i] = transform.GetChild(i);       
            }   
        }
		
	}
    protected virtual void OnEnable()
    {
        if (StartAtEnabled == true)
        {
            StartSpawn();
        }
    }   
    
    public void StartSpawn()
    {
        State = EState.Spawning;
        // Resetting the count lets a spawner be started again for another full TotalAmount.
        _hasSpawnAmount = 0;
        
        if (SpawnStartDelay > 0)
        {
            Invoke("SpawnNext", SpawnStartDelay);
        }
        else
        {
            SpawnNext();
        }
             
    }     
    
	/// <summary>
	/// Only isFinished counts toward FinishCnt and fires OnFinish; SpawnNext calls it that way
	/// after the last of TotalAmount.
	/// </summary>
	public void StopSpawn(bool isFinished = false)
	{
	    State = EState.Idle;
	    // Drops the pending SpawnNext or start delay, which ends the chain.
	    CancelInvoke();       
	    
	    if (isFinished == true)
	    {
	        ++FinishCnt;
	        
	        if (OnFinish != null)
	        {
	            OnFinish();
	        }	        
	    } 
	}    
    
    public void SpawnNext()
    {        
        // Counted first, so the count is 1-based below: the first spawn uses index 0 in Seq mode.
        ++_hasSpawnAmount;
        
        Transform enemyPrefab       = Fetch(PlayRuntimeParent);
        
        int useIdx = 0;
        // Seq takes the points in turn, starting again from the first after the last.
        if (RelPointsStyle == ERelPointsStyle.Random)
        {
            useIdx              = RandomUtil.RandomIdx(RelSpawnPoints.Length);
        }
        else if (RelPointsStyle == ERelPointsStyle.Seq)
        {
            // With 3 points, spawns 1 to 5 use indices 0, 1, 2, 0, 1.
            useIdx              = (_hasSpawnAmount - 1) % RelSpawnPoints.Length;
        }
   
        Transform spawnPoint        = RelSpawnPoints[useIdx]; 
        EnemyWrapBase wrap          = enemyPrefab.GetComponent<EnemyWrapBase>();
        if (wrap != null)
        {
            if (WithDifferentiation == true)
            {
                wrap.TheEnemy.MakeDifference();
            }
            
            if (ShouldCleanStartThings == true)
            {
                wrap.TheEnemy.SoundOnStart      = string.Empty;
                wrap.TheEnemy.ParticleNameOnStart= string.Empty;
                wrap.TheEnemy.FXNameOnStart      = string.Empty;
            }
            
            // Each spawn gets the next monster index, which also serves as its sorting order, so
            // later enemies render above earlier ones.
            wrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            wrap.TheEnemy.SR.sortingOrder = wrap.TheEnemy.Idx;
            
            // The enemy sits on the wrapper's local Y axis at the spawn point's distance from the
            // world origin and keeps its own Z; the rotation below aims that axis at the point.
            wrap.TheEnemy.transform.localPosition = new Vector3(0, spawnPoint.position.magnitude, wrap.TheEnemy.transform.localPosition.z);
            ++_idx;
        }

        //wrapper容器对图片的影响
        
        float symbol = 1.0f;

        // Vector2.Angle is unsigned (0 to 180), so points with positive x get a negative,
        // clockwise turn: a point at (1,1) gives 45 and a rotation of -45, which aims local Y at
        // it.
        if (spawnPoint.position.x > 0 && spawnPoint.position.y >= 0)//第一象限
        {
            symbol = -1.0f;
        }
        else
        if (spawnPoint.position.x > 0 && spawnPoint.position.y <= 0)//第四象限
        {
            symbol = -1.0f;
        }

        // Rotate adds this angle to the fetched object's current rotation.
        enemyPrefab.Rotate(0, 0, symbol * Vector2.Angle(new Vector2(0,1), spawnPoint.position));

        // With TotalAmount 100, the 100th call stops with isFinished true instead of scheduling
        // another spawn.
        if (_hasSpawnAmount < TotalAmount)
        {
            float delay = UnityEngine.Random.Range(MinInterval, MaxInterval);
            Invoke("SpawnNext", delay);  
        }
        else
        {
            StopSpawn(true);
        }
    }
    
    /// <summary>
    /// Constant answers for the spawner interface: this style reports no circle offset, no range
    /// and a duration of 0.
    /// </summary>
    public int GetSpawnCircleOffset ()
    {
        return 0;
    }

    public int GetSpawnCircleRange ()
    {
        return 0;
    }

    public int GetTotalAmount ()
    {
        return TotalAmount;
    }    
    
    public float GetSpwarnDuration()
    {
        return 0 ;
    }

	
    /// <summary>
    /// Raised from StopSpawn(true) each time a run completes.
    /// </summary>
    public event UnityAction OnFinish;
    public void RegisterOnFinish(UnityAction Evt)
    {
        OnFinish += Evt;
    }
    public void UnregisterOnFinish(UnityAction Evt)
    {
        OnFinish -= Evt;
    }  

    public bool HasFinished ()
    {
        // True only after at least one finished run and while idle; a plain StopSpawn() never
        // counts as finishing.
        return FinishCnt > 0 && State == EState.Idle;
    }
    
}
