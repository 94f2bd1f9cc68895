/*
 * Runs one play session at a time from a singleton that survives scene loads. StartGame records
 * the mode, retires any current GamePlay instance and banks its stars, clears cached references
 * and resets indices. It then starts a coroutine that waits a frame, instantiates the GamePlay
 * prefab, re-caches its components through ReloadPlayThings, and starts the Arcade, Mission or
 * Endless controller or the developer setup. The retired instance is hidden at once and destroyed
 * in the next Update, which also rebuilds dynamic lights after NeedUpdateLight. Other code reads
 * cached fields such as Player and EnemyParent between ReloadPlayThings and UnloadPlayThings.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;


public class GamePlayCtrl : MonoSingleton<GamePlayCtrl> 
{
	#region 编辑器变量
    public bool UseDevWave = false;
	public DevCtrl Dev;                     // 开发者编辑器
	public GameObject GamePlayPrefab;		// 要实例化的GamePlay预制件
    #endregion

	#region 运行时变量
	/// <summary>
	/// GamePlay instance retired by DestroyCurrentGamePlay; the next Update destroys it and clears
	/// this field.
	/// </summary>
	private GameObject _toDeleteGamePlay;
	public GameObject GamePlay;				// 场景中实例化的GamePlay对象 (运行时）

    #region 以下赋值于GamePlay预制件对象
	public PlayerLightSector LightSector;	// 玩家的光照区域
    public PlayerCenterLight CenterLight;   // 每关游戏开始都会重置
    public GamePlayObjMgr PlayObjMgr;		// GamePlay对象管理器(如弹幕，及弹幕容器等)
	public DeadBodyPool DeadbodyPool;		// 座头池
	public EnemyRuntimeParent EnemyParent;  // 敌人父对象
	public FXCtrl FXCtrlObj;				// 特效控制器
	public SoundEffectObjMgr SoundEffectOM;	// 音效控制器
	public BGMMgr BgmMgr;					// 背景音控制器
	public GuardPlayer Player;				// 玩家守护者
	public AutoAimDetectArea AutoAimArea;	// 玩家自动瞄准侦测区域
	public Transform BulletRuntimeParent;	// 弹幕父对象
	public EnemyTypeList EnemyList;			// 敌种类型清单
	public WaveCategoryList WaveCategory;	// 波次分类清单
    public MissionWaveList MissionWaves;    // 波次设置清单
	public EndlessLevelConfs EndlessLevelConf;	// 无尽关卡设置清单
	public ArcadeLevelModeCtrl ArcadeLevelMode;	// Arcade模式控制器
	public MissionModeCtrl MissionMode;			// 关卡模式控制器
	public EndlessLevelModeCtrl EndlessLevelMode;	// 无尽模式控制器
	public GamePlayRuntimeStat RuntimeStat;		// 游戏时统计
	public GameRuntimeAchMgr RuntimeAchMgr;		//游戏进行时的Ach管理

    /// <summary>
    /// Set by NeedUpdateLight and consumed by a single Update, so several calls in one frame cause
    /// only one rebuild.
    /// </summary>
    private bool _refreshLightNextUpdate = false;
    #endregion

    public bool PlayCtrlAble = true;
    /// <summary>
    /// Becomes Playing when StartGameLoad builds the GamePlay, and GameOver in DoGameOver.
    /// </summary>
    protected GameDef.EGamePlayState GamePlayState = GameDef.EGamePlayState.NotPlay;
    public GameDef.EGamePlayMode GamePlayMode;      // 游戏的模式
    public ArcadeLevelModeCtrl.EDifficulty ArcadeDifficulty;
    public ArcadeLevelModeCtrl.ECharactor ArcadeCharactor;
    public bool ArcadeShouldGoTutorial = false;
    /// <summary>
    /// Time.time when ReloadPlayThings ran; GuardPlayer.OnDead subtracts it from the current time
    /// to record play seconds.
    /// </summary>
    public float PlayStartTime = 0;
	#endregion

	#region UnityEvent
	public void Awake()
	{
		DontDestroyOnLoad(this.gameObject);	// GamePlayCtrl这个脚本GameObject物体，到应用退出前，都不要删除
	}
	#endregion

	#region 方法区
    public void NeedUpdateLight(){
        _refreshLightNextUpdate = true;
    }

    public void ReloadPlayThings(){
        // GameObject.Find returns only active objects, and DestroyCurrentGamePlay deactivates the
        // retired instance, so this name lookup finds the newly built one even before the old one
        // is destroyed.
        GamePlay = GameObject.Find("GamePlay").gameObject;
		LightSector = GamePlay.GetComponentInChildren<PlayerLightSector>();
		PlayObjMgr = GamePlay.GetComponentInChildren<GamePlayObjMgr>();
		EnemyParent = GamePlay.GetComponentInChildren<EnemyRuntimeParent>();
		DeadbodyPool = GamePlay.GetComponentInChildren<DeadBodyPool>();
		FXCtrlObj = GamePlay.GetComponentInChildren<FXCtrl>();
		SoundEffectOM = GamePlay.GetComponentInChildren<SoundEffectObjMgr>();
		BgmMgr = GamePlay.GetComponentInChildren<BGMMgr>();
		Player = GamePlay.GetComponentInChildren<GuardPlayer>();
		AutoAimArea =  GamePlay.GetComponentInChildren<AutoAimDetectArea>();
		BulletRuntimeParent = GamePlay.transform.Find("BulletRuntimeParent");
		EnemyList = GamePlay.GetComponentInChildren<EnemyTypeList>();
		WaveCategory = GamePlay.GetComponentInChildren<WaveCategoryList>();
		MissionWaves = GamePlay.GetComponentInChildren<MissionWaveList>();
		EndlessLevelConf = GamePlay.GetComponentInChildren<EndlessLevelConfs>();
		// The three mode controllers sit on the root object itself, so these use GetComponent
		// rather than a child search.
		ArcadeLevelMode = GamePlay.GetComponent<ArcadeLevelModeCtrl>();
		MissionMode = GamePlay.GetComponent<MissionModeCtrl>();
		EndlessLevelMode = GamePlay.GetComponent<EndlessLevelModeCtrl>();
        CenterLight = GamePlay.GetComponentInChildren<PlayerCenterLight>();

        // Builds the enemy type database and creates fresh stat and achievement managers, so
        // per-session counts start from zero for each GamePlay.
        EnemyList.InitDatabase();
		RuntimeStat = new GamePlayRuntimeStat();
		RuntimeAchMgr = new GameRuntimeAchMgr();

        PlayStartTime = Time.time;
    }

	// 游戏关闭时，丢弃GamePlay中一些物体的引用
	public void UnloadPlayThings(){
            // Clears the references set by ReloadPlayThings. StartGame calls this before the new
            // instance exists, so these fields stay null until StartGameLoad runs a frame later.
            GamePlay = null;
            LightSector = null;
            PlayObjMgr = null;
            EnemyParent = null;
            DeadbodyPool = null;
            FXCtrlObj = null;
            SoundEffectOM = null;
            BgmMgr = null;
            Player = null;
            AutoAimArea =  null;
            CenterLight = null;
            BulletRuntimeParent = null;
            EnemyList = null;
            WaveCategory = null;
            MissionWaves = null;
            EndlessLevelConf = null;
            ArcadeLevelMode = null;
            MissionMode = null;
            EndlessLevelMode = null;
            RuntimeStat = null;
            RuntimeAchMgr = null;
	}

	#region Untiy Events
	void Start () {
		// Falls back to a DevCtrl on the same GameObject. StartGameLoad reads Dev.DevMode, so Dev
		// has to be set by the time a game starts.
		if(Dev == null){
			Dev = GetComponent<DevCtrl>();
		}	
	}
	
	void Update () {
        // Object.Destroy is itself deferred to the end of the frame; clearing the field keeps the
        // same object from being destroyed again on later frames.
        if(_toDeleteGamePlay != null) {
            Destroy(_toDeleteGamePlay);
            _toDeleteGamePlay = null;
        }

        // The flag is cleared before rebuilding, so a NeedUpdateLight call made during the rebuild
        // schedules one more rebuild for the next frame.
        if (_refreshLightNextUpdate) {
            _refreshLightNextUpdate = false;
            if (LightSector != null) {
                LightSector.TheLight.Rebuild();
                if(LightSector.TheBackLight != null && LightSector.TheBackLight.gameObject.activeInHierarchy){
                    LightSector.TheBackLight.Rebuild();
                }
            }
            if (CenterLight != null) {
                CenterLight.TheLight.Rebuild();
            }
            // Lights under bullets are rebuilt too. BulletRuntimeParent is dereferenced here
            // without a check, so NeedUpdateLight needs a loaded GamePlay.
            DynamicLight2D.DynamicLight[] dls = BulletRuntimeParent.GetComponentsInChildren<DynamicLight2D.DynamicLight>();
            if(dls != null){
                for(int i=0;i< dls.Length; i++){
                    dls[i].Rebuild();
                }
            }
        }
	}
	#endregion
	
    /// <summary>
    /// GamePlay结束游戏时销毁GamePlay实例化物体
    /// 减轻内存压力
    /// </summary>
    public void DestroyCurrentGamePlay() {
        // 如果有GamePlay实例对象，则销毁
        if(GamePlay != null){
        	// Stars are read from the controller that matches GamePlayMode. StartGame assigns
        	// GamePlayMode before calling this, so the controller chosen is the one for the mode
        	// being started. Example: Mission with a current mission holding 12 stars banks 12; a
        	// missing controller or mission banks nothing.
        	int starBonus = 0;
			if(GamePlayMode == GameDef.EGamePlayMode.Arcade){
				if(ArcadeLevelMode != null){
					starBonus = ArcadeLevelMode.StarGotInRuntime;
				}
	        }else if(GamePlayMode == GameDef.EGamePlayMode.Mission){
	        	if(MissionMode != null){
		        	if(MissionMode.CurrMission != null){
		        		starBonus = MissionMode.CurrMission.StarGotInRuntime;
		        	}
		        }
	        }else if(GamePlayMode == GameDef.EGamePlayMode.Endless){
				if(EndlessLevelMode != null){
		        	starBonus = EndlessLevelMode.StarGotInRuntime;
		        	// Endless also offers its session score as a candidate for the best rank
		        	// score.
		        	EndlessLevelModeCtrl.SetMaxRankScore(EndlessLevelMode.ScoreGotInRuntime);
		        }
	        }
	        if(starBonus > 0){
	        	GameGlobalData.AddStars(starBonus);
	        }
			// Deactivated at once, so it stops running and GameObject.Find skips it; Update
			// destroys it later.
			GamePlay.gameObject.SetActive(false);
	        _toDeleteGamePlay = GamePlay;
			// Stops camera filter effects left running by the ended session, when the main camera
			// has a CameraFilterCtrl.
			CameraFilterCtrl cfCtrl = Camera.main.GetComponent<CameraFilterCtrl>();
			if(cfCtrl != null){
				cfCtrl.StopAllEff();
			}
            
        }
    }

	// 游戏开始时加载
	// 参考
	// http://docs.unity3d.com/ScriptReference/WaitUntil.html
	IEnumerator StartGameLoad(GameDef.EGamePlayMode mode){
		// 等待下一帧
		yield return null;
		
		#region 加载初始化
		// 实例化GamePlay预制件
		GamePlay = Instantiate(GamePlayPrefab,Vector3.zero,Quaternion.identity);
		// Instantiate names the copy with a (Clone) suffix, and ReloadPlayThings looks the root up
		// by this exact name.
		GamePlay.name = "GamePlay";
		// 重新加载GamePlay实例化出来的页面物件
		ReloadPlayThings();
		GamePlayState = GameDef.EGamePlayState.Playing;

        // 玩家Item道具已经由外部给予
        // 如果是在开发者模式中，则覆盖相关值
        if (Dev.DevMode == DevCtrl.EDevMode.NoDev) {
			// Normal play starts the mode from fields set before StartGame, such as
			// ArcadeDifficulty, ArcadeShouldGoTutorial and ArcadeCharactor for Arcade.
			if(mode == GameDef.EGamePlayMode.Arcade){
				// 步枪2级在开局使用
				WIRifleGun rifleToAdd = new WIRifleGun();
				rifleToAdd.RunEffect();

				ArcadeLevelMode.SetDifficulty(ArcadeDifficulty);
                ArcadeLevelMode.IsTutorial = ArcadeShouldGoTutorial;
				ArcadeLevelMode.StartArcade();
				ArcadeLevelMode.SetCharactor(ArcadeCharactor);
			}else if(mode == GameDef.EGamePlayMode.Mission){
				MissionMode.StartMission();
			}else if(mode == GameDef.EGamePlayMode.Endless){
				EndlessLevelMode.StartEndless();
			}
		} else {
			// 开发者编辑器启动的模式
			if(Dev.UseDevEquipments){
				Dev.GetDevInitThings();
			}
			
			if(Dev.DevMode == DevCtrl.EDevMode.ArcadeModeDev){
				ArcadeDifficulty = Dev.Difficulty;
				// The developer start level is stored one lower; for example, ArcadeStartLevel 3
				// stores LevelNumber 2.
				ArcadeLevelMode.LevelNumber = Dev.ArcadeStartLevel - 1;
                // 步枪2级在开局使用
                WIRifleGun rifleToAdd = new WIRifleGun();
				rifleToAdd.RunEffect();

				ArcadeLevelMode.SetDifficulty(ArcadeDifficulty);
				ArcadeLevelMode.StartArcade();
				ArcadeLevelMode.SetCharactor(ArcadeCharactor);
			} else if (Dev.DevMode == DevCtrl.EDevMode.MissionModeDev){
				// The mission number travels through a static field, which GuardPlayer.OnHit also
				// reads to trigger the mission 2 tutorials.
				MissionModeCtrl.ToGoMissionNumber = Dev.MissionNo;
				MissionMode.StartMission();
			}

			if(Dev.UseDevAbilities){
				Dev.GetDevInitAbilities();
			}
		}
		// Upgrade effects run after the mode controller has started, on both the normal path and
		// the developer path.
		DoItemUpgradeEffectOnStart();
		#endregion

		// 播放战斗BGM
		MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BattleNormal", true);
        Debug.Log("BattleNormal");
		
		// The UI refresh comes last, after every cached reference and the mode controller are
		// ready.
		MonoSingleton<UICanvas>.Instance.RefreshAtGameBegin();
	}

	/// <summary>
	///  游戏开始
	/// 
	/// 关于Resources之中实例化的prefab出来的GameObject
	///   参考 http://answers.unity3d.com/questions/419731/instantiated-but-disabled-gameobject-within-parent.html
	///   simillar   http://stackoverflow.com/questions/17810742/instantiate-gameobjects
	/// </summary>
	public void StartGame(GameDef.EGamePlayMode mode){
		// The main state is set first, even when the prefab check below returns early.
		MonoSingleton<GameMainCtrl>.Instance.MainState = GameMainCtrl.EMainState.GamePlaying;

        // 游戏开始时，先销毁掉当前可能存在的GamePlay的实例化物体，减轻内存压力
        GamePlayMode = mode;

        // 销毁当前GamePlay
        DestroyCurrentGamePlay();

        // Returning here leaves the old instance retired and the state set to GamePlaying, with no
        // new GamePlay created.
        if (GamePlayPrefab == null){
            Debug.LogError("GamePlayPrefab Lost");
            return;
        }

        // 清除众多的引用
        UnloadPlayThings();

        // 还原序列
		IdxMgr.ResetAll();

		// The loading panel opens now. The coroutine builds the GamePlay after waiting one frame.
		MonoSingleton<UICanvas>.Instance.LoadingPanel.OpenPanel();
		StartCoroutine(StartGameLoad(mode)); 
	}

    // 游戏开始时执行
    // 执行所有GetEffectOnStart类型的操作
    public void DoItemUpgradeEffectOnStart(){
        #region SkillItem部分
        // 仅执行拥有的SkillItem
        List<SkillItem> skillItems = SkillItemMgr.GetAllSkillItem(true);
        for (int i = 0; i < skillItems.Count; i++) {
            skillItems[i].RunUpgradedEffect();
        }
        #endregion

        #region AbilityItem部分
        // 仅执行一阶的AbilityItem
        List<AbilityItem> abilityItems = AbilityRelationMgr.GetAllFirstLvItem();
        // Only first-level ability items run here; the effect itself lives in each item's
        // RunUpgradedEffect.
        for(int i=0;i< abilityItems.Count; i++) {
            abilityItems[i].RunUpgradedEffect();
        }
        #endregion
    }

    /// <summary>
    /// 游戏结束时发生
    /// </summary>
    public void DoGameOver() {
        // Only changes the state and shows the game-over UI. The session's stars are banked later
        // by DestroyCurrentGamePlay.
        GamePlayState = GameDef.EGamePlayState.GameOver;
        MonoSingleton<UICanvas>.Instance.DispAsGameOver();
    }

	/// <summary>
	/// Adds stars to the current mode's session total and shows the gain. Arcade and Endless also
	/// add the amount to the MoneyEarnedSum stat, and Mission does not. In Endless with
	/// withoutScore false, amount 5 raises BaseScoreThisLevel, ScoreGotInRuntime and
	/// StarGotInRuntime by 5 each; with true, only the stars rise.
	/// </summary>
	public void AddMoneyStar(int amount, bool withoutScore = false){
		if(GamePlayMode == GameDef.EGamePlayMode.Arcade){
            if (ArcadeLevelMode == null) {
                return;
            }
			ArcadeLevelMode.StarGotInRuntime += amount;
			MonoSingleton<UICanvas>.Instance.PanelGamePlay.MoneyStarDisp.DispGetMoneyStar(amount);
			MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.MoneyEarnedSum,amount);
        } else if (GamePlayMode == GameDef.EGamePlayMode.Mission) {
			// Mission stars need a current mission; without one, the amount is dropped and nothing
			// is shown.
			if(MissionMode.CurrMission != null){
				MissionMode.CurrMission.StarGotInRuntime += amount;
				MonoSingleton<UICanvas>.Instance.PanelGamePlay.MoneyStarDisp.DispGetMoneyStar(amount);
			}
        }else if(GamePlayMode == GameDef.EGamePlayMode.Endless){
            if (EndlessLevelMode == null) {
                return;
            }
            if(!withoutScore){
				EndlessLevelMode.BaseScoreThisLevel += amount;
	            EndlessLevelMode.ScoreGotInRuntime += amount;
			}
            EndlessLevelMode.StarGotInRuntime += amount;
            MonoSingleton<UICanvas>.Instance.PanelGamePlay.MoneyStarDisp.DispGetMoneyStar(amount);
			MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.MoneyEarnedSum,amount);
        }
	}

	/// <summary>
	/// 杀光所有的敌人
	/// </summary>
	public void LetAllEnemyDie(){
		// GetComponentsInChildren skips inactive objects by default, so only active enemies under
		// EnemyParent receive OnDead.
		Enemy[] enemies = EnemyParent.GetComponentsInChildren<Enemy>();
		if(enemies != null){
			for(int i=0;i < enemies.Length;i++){
				// OnDead 不传受到的伤害
				enemies[i].OnDead(null);
			}
		}
	}

	/// <summary>
	/// 游戏过程中重新开始
	/// </summary>
	public void RestartGame(){

		// Arcade模式才需要花费熟练度，非教学关卡才需要
		if(GamePlayMode == GameDef.EGamePlayMode.Arcade && !ArcadeLevelMode.IsTutorial){
            // 如果使用广告券代替熟练度协议，但是次数已经用完，则回到商店页面
            if (ADUtil.IsUsingAD() && !MonoSingleton<PlayLimitMgr>.Instance.CanPlayByLimit())
            {
                // When ads replace the cost and the play limit is used up, the purchase panel
                // opens and the restart is cancelled.
                MonoSingleton<UICanvas>.Instance.PowerPurchaseCtrl.gameObject.SetActive(true);
                return;
            }

			// 输掉的扣除熟练度
			int cost = ArcadeLevelModeCtrl.GetCostOfCharactor(ArcadeCharactor);
            
	        // The character cost is charged only when the player holds at least that many stars.
	        // Example: cost 3 with 2 stars shows the alert and does not restart; with 3 stars, all
	        // 3 are spent. Stars from the session being restarted are not banked until StartGame
	        // runs afterwards.
	        if(cost > 0){
	            if(cost > GameGlobalData.StarAmount){
	                MonoSingleton<UICanvas>.Instance.TipAlert.ShowAlertInfo(JsonLocalization.GetLanText("alert_not_enough_star"), 2.2f);
	                // 星星不足，无法重新开始
	                return;
	            }else{
	                GameGlobalData.CostStars(cost);
	            }
	        }
		}
        // A restart reuses the current mode; Mission and Endless restarts cost nothing.
        StartGame(GamePlayMode);
    }
	#endregion
}
