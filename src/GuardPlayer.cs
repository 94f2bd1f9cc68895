/*
 * Holds the player's HP, firing state and gun, skill and ability packages, and turns collisions
 * into damage. Contacts with enemies, body parts, shells, enemy bullets and undead things all lead
 * into OnHit(Enemy). That method applies a damage-protection window, god mode and auto-protect
 * checks, HP loss and stats, then either a temporary SelfProtect skill or a delayed game over.
 * Fire, StopFire and SwitchGun keep the current gun, the DoubleGun copy and GunFireLv1 in step. A
 * repeating check drives the LED from the nearest enemy's distance, and the ability helpers
 * combine package state into critical, cooldown and log results.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 玩家守卫
/// </summary>
public class GuardPlayer : MonoBehaviour {
    public enum EState : int {
        Idle = 0,
        Shooting = 1,
        Dead = 2
    }
    public enum EHPProgress : int {
        Full = 0,
        Mid = 1,
        Low = 2,
        Dead = 3
    }
    public EHPProgress HPProgress;
    public EState State;
    public int CurrentHP;
    /// <summary>
    /// Starting HP; Start copies it into CurrentHP.
    /// </summary>
    public int MaxHP = 3;

    #region 抗伤能力
    /// <summary>
    /// Seconds after a hit during which further hits are ignored; OnHit schedules ResumeDamageState
    /// with this delay.
    /// </summary>
    public float DamageProtectionDuration = 1f;
    /// <summary>
    /// Set on the first hit that gets through and cleared by ResumeDamageState. While it is true,
    /// OnHit returns before any damage, though the enemy's OnTouchPlayer has already run.
    /// </summary>
    public bool IsOnDamageProtection = false;
    #endregion

    public Gun CurrGun;
    public GuardPlayerGunPackage GunPackage;
    public GuardPlayerSkillPackage SkillPackage;
    public GuardPlayerAbilityPackage AbilityPacakge;    // 玩家持有的能力包，用时自动检查对应的能力是否开启
    public GuardPlayerLed Led;

    /// <summary>
    /// These two fields record the enemy whose hit killed the player; a fatal hit with no enemy
    /// leaves them unchanged.
    /// </summary>
    public SpriteRenderer KilledBySR;
    public string KilledByWrapName;

    #region 开火开关
    // 用以判断 UI是否可以开火
    public bool InputFireSlot0Firing;
    public bool InputFireSlot1Firing;
    #endregion

    #region 技能封印
    public bool IsSkillForbidden = false;
    #endregion

    #region Runtime Ability会用到的
    /// <summary>
    /// Every AbilityItem passed to AddAbilityItemToLogList, in order and with duplicates;
    /// GetUsedAbilityLogList returns this same list.
    /// </summary>
    protected List<AbilityItem> _usedAbilityLogList = new List<AbilityItem>();
    #endregion

    #region Untiy Event
    void Start () {
        CurrentHP = MaxHP;
		if(CurrGun == null){
			CurrGun = GunPackage.GetCurrentGun();
		}
        // After 1 second, CheckAndDispPlayerLed runs every 0.05 seconds for as long as this
        // component lives, including after a new session has replaced this player; that is why the
        // method checks it is still the current player.
        InvokeRepeating("CheckAndDispPlayerLed",1.0f,0.05f);
        Led.Reset();
	}
	
	void Update () {
	}
	#endregion


	public void Aim(){
        // Uses the back aim point when the Endless ReverseAim flag is set, and the front point
        // otherwise. EndlessLevelMode is read in every mode, so the GamePlay must carry that
        // controller.
        CurrGun.ShootTarget = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.ReverseAim ? MonoSingleton<GamePlayCtrl>.Instance.LightSector.BackShootAtPoint : MonoSingleton<GamePlayCtrl>.Instance.LightSector.ShootAtPoint;
	}

	public void Fire(){
        // Acts only from Idle, so repeated Fire calls while Shooting do nothing until StopFire
        // resets the state.
        if (State == EState.Idle) {
            State = EState.Shooting;
            if (CurrGun != null) {
                Aim();
                CurrGun.Fire();
            }

            // The DoubleGun copy fires only while that skill is running and a copy exists.
            if(SkillPackage.DoubleGun.State == Skill.EState.Running && SkillPackage.DoubleGun.CopyGun != null){
                SkillPackage.DoubleGun.CopyGun.Fire();
            }

            if(AbilityPacakge.GunFireLv1.IsUsing()){
                AbilityPacakge.GunFireLv1.StartFire();
            }
        }
	}

	public void StopFire(){
		// Works from any state and also clears both input slot flags.
		State = EState.Idle;
		if(CurrGun != null){
			CurrGun.StopFire();
		}
		// 双枪术效果，停止双枪发射
        if(SkillPackage.DoubleGun.State == Skill.EState.Running && SkillPackage.DoubleGun.CopyGun != null){
            SkillPackage.DoubleGun.CopyGun.StopFire();
        }
        // 手枪弹幕停止发送
        if(AbilityPacakge.GunFireLv1.IsUsing()){
            AbilityPacakge.GunFireLv1.StopFire();
        }
        InputFireSlot0Firing = false;
        InputFireSlot1Firing = false;
	}

	/// <summary>
	/// 变更枪支
	/// </summary>
	public void SwitchGun(){
		// The old gun stops first and the new one is aimed but not fired. State is left as it was,
		// so while Shooting, a later Fire does nothing until StopFire.
		if(CurrGun != null){
            CurrGun.StopFire();
		}
		GunPackage.SwitchGun();
		CurrGun = GunPackage.GetCurrentGun();
        Aim();
        // The switch sound plays only when GetFreeSlotIdx returns -1.
        if (GunPackage.GetFreeSlotIdx() == -1){
            MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("PlayerGunSwitch", false);
        }

		// 切枪后刷新备弹
		MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshFireAndSwitch();
        // 时间锚定能力重新开始计数
        if(AbilityPacakge.GunFireLv1.IsUsing()){
            AbilityPacakge.GunFireLv1.StartStopTick();
        }
	}

    public void SwitchToGunSlot(int slot) {
        // Switches only when the requested slot differs from the one in use; GunPackage.SwitchGun
        // decides which gun comes next.
        if (GunPackage.GetUseSlot() != slot) {
            SwitchGun();
        }
    }

	/// <summary>
	/// 是否可以使用某个Slot开火
	/// </summary>
	public bool CanFireAtSlot(int slot){
        Debug.Log(GunPackage.GetGunBySlot(slot));
		if(GunPackage.GetGunBySlot(slot) != null){
			return true;
		}
        
		return false;
	}

    #region 技能相关的
    public void UseSkillAtSlot(int slotIdx) {
        SkillPackage.UseSkillAt(slotIdx);
    }
    #endregion
        
    public void CheckAndDispPlayerLed() {
        // 本局已卸载（重新开始、下一任务）后，旧的GamePlay销毁前的重复检测什么都不做
        if(MonoSingleton<GamePlayCtrl>.Instance.Player != this){
            return;
        }
        // 检测最临近的物体的
        Enemy watchEnemy = MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.GetNearestEnemy(true);
        if(watchEnemy != null){
            // Distance from the world origin minus half the enemy's scaled sprite height. For
            // example, an enemy at 2.0 with sprite height 0.5 and scale 1 gives 1.75, a warning;
            // 1.6 or less raises the alert, and with no enemy the LED returns to normal.
            float range = watchEnemy.transform.position.magnitude - (watchEnemy.SR.sprite.bounds.size.y * watchEnemy.transform.localScale.y) / 2f;
            if (range <= 1.6f) {
                Led.RunAlert();
            } else if (range <= 2.5f) {
                Led.RunWarning();
            } else {
                Led.RunNormal();
            }
        }else{
            Led.RunNormal();
        }
    }

	public void RestoreHPFull(){
		// Unlike RestoreHP, this does not refresh the HP display.
		this.CurrentHP = this.MaxHP;
	}
    public void RestoreHP(int cnt){
        // Adds cnt and caps the result at MaxHP; for example, 2 of 3 plus 2 gives 3. A negative
        // cnt lowers HP with no lower bound.
        CurrentHP += cnt;
        if(CurrentHP > MaxHP){
            CurrentHP = MaxHP;
        }
        MonoSingleton<UICanvas>.Instance.PanelGamePlay.HPArea.Refresh();
    }

    public bool HasDead(){
        return CurrentHP <= 0;
    }
    
    // 当玩家碰到敌人时发生
    public void OnHit(Enemy enemy, bool withEnemyOnTouch = true) {
        // The enemy is logged and notified before the protection check, so OnTouchPlayer runs even
        // for hits that do no damage.
        if(enemy != null){
            Debug.Log("Enemy <" + enemy.name + "> Touched Player used:" + (Time.time - enemy.GetAwakeTime() )+ " Sec");
            if (withEnemyOnTouch) {
                enemy.OnTouchPlayer();   
            }
            
        }

        // The first hit opens the protection window. ResumeDamageState closes it, and that call is
        // scheduled only when the player survives.
        if(IsOnDamageProtection){
            return;
        }else{
            IsOnDamageProtection = true;
        }
        
        // 圣剑
        if(AbilityPacakge.TriBladeLv1.IsUsing()){
            // TriBladeLv1 is restarted on every hit that passes the protection check.
            AbilityPacakge.TriBladeLv1.StopFire();
            AbilityPacakge.TriBladeLv1.StartFire();
        }

        bool IsInGodMode = SkillPackage.GodMode.State == Skill.EState.Running;

        // 检查自动防御的影响
        bool IsAutoProtect = false;
        Ability abilityUsingAutoProtect = AbilityPacakge.GetUsingAutoProtect();
        // Blocks with probability GetPercent. With 0.06, a roll of 0.06 or less (Random.Range on
        // floats includes both ends) blocks about 6% of hits. The shield shown is the Lv1
        // instance's, even when Lv2 is the ability in use.
        if(abilityUsingAutoProtect != null && (Random.Range(0.0f,1.0f) <= ((AbilityAutoProtectLv1)abilityUsingAutoProtect).GetPercent()) ) {
            IsAutoProtect = true;

            AbilityPacakge.AutoProtectLv1.ShowShieldAnim();
        }        

        // HP drops by one unless god mode or auto-protect applies, and Endless GlassHeart forces
        // it to zero. In both cases the value is clamped at zero.
        if (!IsInGodMode && !IsAutoProtect)
        {
            // 扣HP
            CurrentHP--;
            
            if(MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless){
	            if(MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.GlassHeart){
	            	// 强制
	            	CurrentHP = 0;
	            }
            }
            if(CurrentHP < 0) {
                CurrentHP = 0;
            }

			MonoSingleton<UICanvas>.Instance.PanelGamePlay.OnDamageEffect.DispOnDamage();
            MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshHPOnDamage();
            
			MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.InjuredCnt,1);
            // Counts the hit as from behind when the angle between the front aim point's position
            // and the enemy's position, both taken as vectors from the origin, exceeds 130
            // degrees; for example, aim straight up and enemy straight down gives 180.
            if(enemy != null && (Mathf.Abs( Vector3.Angle(MonoSingleton<GamePlayCtrl>.Instance.LightSector.ShootAtPoint.position,enemy.transform.position) ) > 130)){
                MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.InjuredFromBehindCnt,1);
            }
        }else{
            // ! 免疫
            MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.DefenseAvoidInjuryCnt,1);
        }

        // 如果被击中后没有死，则进入SelfProtect，即无敌时间
        if (!HasDead())
        {
            // Surviving hits, blocked ones included, get the SelfProtect skill, a camera shake and
            // the end of the protection window after DamageProtectionDuration seconds.
            SkillPackage.UseSkillDirectly("SelfProtect");
            Camera.main.DOShakePosition(0.3f, 0.6f, 10, 90f);
            // Tutorial关卡的部分操作...勉强耦合到这边来的
            if(MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Mission){
                if(MissionModeCtrl.ToGoMissionNumber == 2){
                    MonoSingleton<UICanvas>.Instance.TutorialCtrl.ShowTutorial("Mission2SelfProtection", 1f);
                    MonoSingleton<UICanvas>.Instance.TutorialCtrl.ShowTutorial("Mission2Led", 1.1f);
                }
            }
            if(MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless){
                // Any surviving hit, blocked or not, breaks the Endless no-damage combo.
                MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.SetNoDamageComboBroken();
            }
            Invoke ("ResumeDamageState", DamageProtectionDuration);
        }else{
            // On death the protection window stays open, so later hits are ignored; game over
            // follows 0.4 seconds later through OnDead.
            OnDead();
            if (enemy != null) {
                if (enemy.SR != null) {
                    KilledBySR = enemy.SR;
                }
                KilledByWrapName = enemy.GetWrapName();
            }
        }
        // Vibration runs on every hit that passes the protection check, including blocked and
        // fatal ones.
        Vibrate(); 
    }

    public void ResumeDamageState(){
        IsOnDamageProtection = false;
    }

	/// <summary>
	/// 被敌人BodyPart碰到，使得玩家受损
	/// </summary>
	/// <param name="bodyPart">Body part.</param>
    public void OnHit(EnemyBodyPart bodyPart, bool withEnemyOnTouch = true)
    {
        // Each overload maps its hit source to the owning enemy and reuses the same damage path.
        OnHit(bodyPart.Owner, withEnemyOnTouch);
    }

	public void OnHit(ShellBody bodyShell, bool withEnemyOnTouch = true) {
		OnHit(bodyShell.OwnerEnemy, withEnemyOnTouch);
	}

    public void OnHit(EnemyBullet eb, bool withEnemyOnTouch = true) {
        OnHit(eb.Owner, withEnemyOnTouch);
    }
    public void OnHit(UndeadThing ut, bool withEnemyOnTouch = false) {
        // UndeadThing hits carry no enemy and notify none, whatever withEnemyOnTouch is passed.
        OnHit((Enemy)null,false);
    }

	#region MaxHP
	public void MaxHPPlus(){
		// Raises both values, so the missing HP stays the same; for example, 2 of 3 becomes 3 of
		// 4.
		MaxHP ++;
		CurrentHP ++;
	}
	#endregion

	#region 震动
	public void Vibrate() {
        // 未开启震动则跳过
        if(!ToggleVibrate.IsUsingVibrate()){
            return;
        }
        // Vibrates now and again 0.2 seconds later through VibrateDuration.
        Handheld.Vibrate();
        Invoke("VibrateDuration",0.2f);
    }

    protected void VibrateDuration() {
        Handheld.Vibrate();
    }
	#endregion

    protected void OnDead() {
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.DeadCnt,1);
		// Play time is truncated to whole seconds; a session started at 10.0 that ends at 95.7
		// records 85. The cached stats are then saved.
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.PlayTimeSecSum,(int)(Time.time - MonoSingleton<GamePlayCtrl>.Instance.PlayStartTime));
		MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.SaveCaches();
        Invoke("ShowGameOver",0.4f);
    }

    protected void ShowGameOver() {
        MonoSingleton<GamePlayCtrl>.Instance.DoGameOver();
    }

	protected void OnTriggerEnter2D(Collider2D collision){
		// 碰到敌人
		Enemy enOwner = collision.gameObject.GetComponent<Enemy>();
		// Each component type on the collider is checked separately, so a collider carrying
		// several of them calls OnHit more than once; the protection flag ignores all but the
		// first.
		if(enOwner != null && !HasDead()){
			OnHit(enOwner);
		}
		// 注：EnemyBodyPart似乎是子集撞母集，在通用游戏里时是可以的，如果改了不知道行不行
		// collision.isTrigger 不产生什么问题，加上了
		EnemyBodyPart ebp = collision.gameObject.GetComponent<EnemyBodyPart>();
		if(ebp != null && !HasDead()) {
			OnHit(ebp);
		}
		ShellBody sb = collision.gameObject.GetComponent<ShellBody>();
		if(sb != null) {
            Debug.Log("Damage by Shell");
            if (!HasDead()) {
				OnHit(sb);
			}
		}
		EnemyBullet eb = collision.gameObject.GetComponent<EnemyBullet>();
		if(eb != null){
            Debug.Log("Damage by enemyBullet");
            if (!HasDead()) {
				OnHit(eb);
			}
		}
        UndeadThing ut = collision.gameObject.GetComponent<UndeadThing>();
        if(ut != null) {
            Debug.Log("Damage by UndeadThing");
            if (!HasDead()) {
                OnHit(ut);
            }
        }
	}
    
    #region Ability部分
    /// <summary>
    /// 本次击发的一波子弹是否会造成一次暴击
    /// </summary>
    public bool IsThisBulletCritical(){
        // Checks Lv1, then Lv2, then Lv3, and uses the first level in use.
        if(AbilityPacakge.CriticalLv1.IsUsing()){
            return AbilityPacakge.CriticalLv1.IsThisShotCritical();
        }else if(AbilityPacakge.CriticalLv2.IsUsing()){
            return AbilityPacakge.CriticalLv2.IsThisShotCritical();
        }else if(AbilityPacakge.CriticalLv3.IsUsing()){
            return AbilityPacakge.CriticalLv3.IsThisShotCritical();
        }
        return false;
    }
    /// <summary>
    /// 技能CD时间降低比
    /// </summary>
    public float GetSkillCDReducePercent(){
		// Thug adds 0.45 in Arcade or Endless on top of the first SkillCD level in use; SkillCDLv1
		// returning 0.2 gives 0.65. The sum is not capped here.
		float thugBonus = 0;
		if(MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Arcade){
			if(MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Thug){
				thugBonus = 0.45f;
			}
		}else if(MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless){
			if(MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Charactor == ArcadeLevelModeCtrl.ECharactor.Thug){
				thugBonus = 0.45f;
			}
		}

        if(AbilityPacakge.SkillCDLv1.IsUsing()){
            return AbilityPacakge.SkillCDLv1.GetCDReducePercent() + thugBonus;
        }else if(AbilityPacakge.SkillCDLv2.IsUsing()){
            return AbilityPacakge.SkillCDLv2.GetCDReducePercent() + thugBonus;
        }
        return thugBonus;
    }
    #endregion

    #region AbilityLog部分
    public void AddAbilityItemToLogList(AbilityItem item){
        _usedAbilityLogList.Add(item);
        // Below three entries nothing is checked. From three on, AllLightOn is added when the log
        // holds at least one instance each of AICenterLightLv1, AIVisionLv1 and AIVisionLv2 or
        // their subclasses. Every later add repeats the check, so the stat can be added again.
        if(_usedAbilityLogList.Count >= 3){
            bool checkMasterAvailiable = false;
            bool checkMasterEye1 = false;
            bool checkMasterEye2 = false;

            for(int i=0;i< _usedAbilityLogList.Count; i++) {
                if (typeof(AICenterLightLv1).IsInstanceOfType(_usedAbilityLogList[i])) {
                    checkMasterAvailiable = true;
                }
                if (typeof(AIVisionLv1).IsInstanceOfType(_usedAbilityLogList[i])) {
                    checkMasterEye1 = true;
                }
                if (typeof(AIVisionLv2).IsInstanceOfType(_usedAbilityLogList[i])) {
                    checkMasterEye2 = true;
                }
            }

            if(checkMasterAvailiable && checkMasterEye1 && checkMasterEye2){
                MonoSingleton<GamePlayCtrl>.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.AllLightOn,1);
            }
        }
    }
    public List<AbilityItem> GetUsedAbilityLogList() {
        return _usedAbilityLogList;
    }
    #endregion

    #region 技能禁止
    public void StartSkillForbidden() {
        // Sets the flag and shows the forbidden state in the UI; CheckAndCancelSkillForbidden
        // clears it.
        IsSkillForbidden = true;
        MonoSingleton<UICanvas>.Instance.PanelGamePlay.DoSkillForbidden();
    }
    public void CheckAndCancelSkillForbidden() {
        // In Endless with NextSkillForbbiden set, the forbid stays regardless of energy balls.
        if(MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless){
            if(MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextSkillForbbiden){
            return;
            }
        }
        
        EnemyEnergyBall[] energyBalls = MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.GetComponentsInChildren<EnemyEnergyBall>();
        // The forbid lifts when no EnemyEnergyBall is found under EnemyParent, or when every one
        // found reports dead; any living ball keeps it.
        if (energyBalls == null || energyBalls.Length == 0) {
            IsSkillForbidden = false;
            MonoSingleton<UICanvas>.Instance.PanelGamePlay.CancelSkillForbidden();
        } else {
            for(int i=0;i< energyBalls.Length; i++){
                // 如果有能量球存活，则无对应UI显示
                if(energyBalls[i].HasDead() == false) {
                    return;
                }
            }
            IsSkillForbidden = false;
            MonoSingleton<UICanvas>.Instance.PanelGamePlay.CancelSkillForbidden();
        }
    }
    #endregion
}
