/*
 * Runs one endless-mode session. StartEndless copies the static ToGo options into runtime fields,
 * applies starting effects, builds the first level and hooks GoNextLevel to the level-complete
 * panel's confirm action. Each GoNextLevel tears down the previous EndlessLevelCtrl, creates and
 * starts the next one, and resets per-level scores. CurrentLevelFinishDo adds combo and extra-rate
 * score when a level ends and, in Arcade sub mode, opens that panel so the loop continues. Between
 * levels, ShouldEnterBossRoom may choose a boss level, and the three Get...CategoryItems methods
 * build weighted random reward offers from the level's reward config and the player's gear.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EndlessLevelModeCtrl : MonoBehaviour
{
    public enum ESubMode
    {
        Arcade,
        RandomRun
    }

    public enum EIllumination
    {
        Normal,
        Flare
    }

    /// <summary>
    /// These are set through SetNextToGoOptions before a run and are read only by StartEndless,
    /// which copies them into SubMode, Illumination and Charactor.
    /// </summary>
    public static ESubMode ToGoSubMode;
    public static EIllumination ToGoIllumination;
    public static ArcadeLevelModeCtrl.ECharactor ToGoCharactor;

    public static void SetNextToGoOptions(
        ESubMode sm, EIllumination ei, ArcadeLevelModeCtrl.ECharactor ch
    )
    {
        ToGoSubMode = sm;
        ToGoIllumination = ei;
        ToGoCharactor = ch;
    }

    //runtime info
    public ESubMode SubMode;
    public EIllumination Illumination;
    public ArcadeLevelModeCtrl.ECharactor Charactor;

    /// <summary>
    /// This is incremented before each level is created, so a first GoNextLevel from 0 builds level
    /// 1. Reward config lookups, boss checks and item level thresholds all key on this value.
    /// </summary>
    public int LevelNumber;
    /// <summary>
    /// StartEndless sets this. OnDestroy removes GoNextLevel from the confirm action only when it
    /// is true, matching the single subscription made in StartEndless.
    /// </summary>
    private bool _hasStartEndless = false;
    public EndlessLevelCtrl CurrentLevelCtrl;
    public NotCalculateThingsCtrl NotCalculateThingCtrl;

    public int SMArcadeStartGuessDPS = 260;
    public int SMRandomRunStartGuessDPS = 500;
    /// <summary>
    /// RestoreCanUseCnt is the allowance per run. _restoreCanUseRuntime is the count UseRestoreHP
    /// spends, and StartEndless and SetRestoreCnt refill it from the allowance.
    /// </summary>
    public int RestoreCanUseCnt = 2;
    protected int _restoreCanUseRuntime = 2;
    /// <summary>
    /// Multiplier on the no-damage combo score. CurrentLevelFinishDo uses it once and then sets it
    /// back to 1.
    /// </summary>
    public int NextNoDMGMulti = 1;

    /// <summary>
    /// Abilities write this value, for example AbilityWaveRestoreLv2 sets it to 30. It is not read
    /// in this class.
    /// </summary>
    public int WaveStartRestoreHPRate;

    /// <summary>
    /// Each boss phase can be drawn once per run. The flag is set when ShouldEnterBossRoom picks
    /// that phase and is never cleared in this class.
    /// </summary>
    private bool _hasMeetBossP1 = false;
    private bool _hasMeetBossP2 = false;

    /// <summary>
    /// GoNextLevel resets this to Normal. ShouldEnterBossRoom may switch it to a boss type, and any
    /// value other than Normal or the two HugeWave types makes that method return true.
    /// </summary>
    public ENextToGoType NextToGoType;

    public enum ENextToGoType
    {
        Normal,
        BossP1Lv1,
        BossP1Lv2,
        BossP2Lv1,
        BossP2Lv2,
        HugeWaveLv1,
        HugeWaveLv2,
    }

    public int StarGotInRuntime;
    //score
    public int ScoreGotInRuntime;
    /// <summary>
    /// Per-level score parts that ResetScore zeroes at each GoNextLevel. ScoreGotInRuntime carries
    /// the total for the run.
    /// </summary>
    public int BonusScoreThisLevel;
    public int BaseScoreThisLevel;

    public int NoDamageComboScoreThisLevel;

    public int AdditionScorePercent;
    /// <summary>
    /// SetNoDamageComboBroken sets this to -1. The increment in CurrentLevelFinishDo then lands it
    /// on 0, so no combo score is paid for that level and the combo counts up again from there.
    /// </summary>
    public int NoDamageCombo;
    //record
    public int LastShowCardLevel;

    /// <summary>
    /// Keeps the rate applied at the last level end, because EXScoreRate itself is zeroed right
    /// after it is used.
    /// </summary>
    public int LastLevelEXScoreRate;
    public int EXScoreRate;
    public bool HasGotBadCardThisTime;

    //extra
    public EndlessRuntimeExtra RuntimeExtra;


    /// <summary>
    /// The score is stored only if it is higher than the saved one. With 500 saved, 400 is ignored
    /// and 650 replaces it. With nothing saved yet, the saved value reads as 0.
    /// </summary>
    public static void SetMaxRankScore(int rank)
    {
        int max_rank = GetMaxRankScore();
        if (rank > max_rank)
        {
            PlayerPrefs.SetInt("ENDLESS_RANK_SCORE", rank);
        }
    }

    public static int GetMaxRankScore()
    {
        return PlayerPrefs.GetInt("ENDLESS_RANK_SCORE", 0);
    }

    /// <summary>
    /// Increments a counter kept under its own key for each level, so deaths on level 5 and level 6
    /// are counted separately. Each counter starts from 0.
    /// </summary>
    public static void SaveDeadCount(int level)
    {
        int dead_cnt = GetDeadCount(level);
        dead_cnt++;
        PlayerPrefs.SetInt("ENDLESS_DEAD_CNT_" + level, dead_cnt);
    }

    public static int GetDeadCount(int level)
    {
        return PlayerPrefs.GetInt("ENDLESS_DEAD_CNT_" + level, 0);
    }

    public void SetNoDamageComboBroken()
    {
        NoDamageCombo = -1;
    }

    /// <summary>
    /// Sets both the allowance and the remaining count, so the new value takes effect in the middle
    /// of a run as well as in later runs.
    /// </summary>
    public void SetRestoreCnt(int i = 2)
    {
        RestoreCanUseCnt = i;
        _restoreCanUseRuntime = i;
    }

    /// <summary>
    /// extra operation before run
    /// </summary>
    public void StartEndless()
    {
        // Marks that GoNextLevel is subscribed below, which OnDestroy relies on.
        _hasStartEndless = true;

        SubMode = ToGoSubMode;
        Illumination = ToGoIllumination;
        Charactor = ToGoCharactor;

        // Arcade runs begin with the effect of a fresh WIRifleGun applied.
        if (ToGoSubMode == ESubMode.Arcade)
        {
            var wi = new WIRifleGun();
            wi.RunEffect();
        }
        // When quick start items were chosen, their effects run and the list is cleared so they
        // apply only once. The run also skips ahead and grants 300 starting score: LevelNumber 3
        // becomes 4 at the GoNextLevel call below.
        var qitems = UICanvas.Instance.PanelGuardSubMode.EndlessModeCtrl.QuickStartCtrl.GetQuickStartItem();
        if (qitems != null)
        {
            for (int i = 0; i < qitems.Length; ++i)
            {
                qitems[i].RunEffect();
            }
            LevelNumber = 3;
            UICanvas.Instance.PanelGuardSubMode.EndlessModeCtrl.QuickStartCtrl.ClearQuickItems();
            ScoreGotInRuntime = 300;

        }

        // Flare illumination blinds the light sector and starts the flashlight's flare mode for
        // the whole run. In this mode GoNextLevel also adds 7 to EXScoreRate each level.
        if (this.Illumination == EIllumination.Flare)
        {
            GamePlayCtrl.Instance.LightSector.SetBlind();
            GamePlayCtrl.Instance.Player.SkillPackage.FlashLight.StartFlareMode();
        }

        // Refills the restore count and zeroes stars at the start of each run.
        _restoreCanUseRuntime = RestoreCanUseCnt;
        StarGotInRuntime = 0;
        // The first level is created here directly. Later levels come from the confirm action
        // subscribed on the next line, so this call runs before that subscription.
        GoNextLevel();

        UICanvas.Instance.PanelEndlessLevelComplete.OnConfirmAction += GoNextLevel;

        if (ADUtil.IsUsingAD() && !ADUtil.IsNoAdsPurchased())
        {
            
        }

        // Character setup goes through ArcadeLevelModeCtrl even in endless mode.
        GamePlayCtrl.Instance.ArcadeLevelMode.SetCharactor(Charactor);

        GamePlayCtrl.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.PlayTimes, 1);

        // Runs the game at normal speed from the start of the run, whatever the timeScale was
        // before.
        Time.timeScale = 1.0f;
    }

    public void OnDestroy()
    {
        if (_hasStartEndless)
        {
            // Checks the canvas, the panel and the delegate before removing the handler, since any
            // of them may be gone by the time this component is destroyed.
            if (UICanvas.Instance != null
                && UICanvas.Instance.PanelEndlessLevelComplete != null
                && UICanvas.Instance.PanelEndlessLevelComplete.OnConfirmAction != null
                )
            {
                UICanvas.Instance.PanelEndlessLevelComplete.OnConfirmAction -= GoNextLevel;
            }
        }
    }

    protected void ResetScore()
    {
        BaseScoreThisLevel = 0;
        BonusScoreThisLevel = 0;
        NoDamageComboScoreThisLevel = 0;
    }

    /// <summary>
    /// Steps run in this order: the old level object is removed, untracked things are cleared, the
    /// level number advances, and the new level is started before CalculateAndReleaseThings runs.
    /// Per-level scores and extras are reset last.
    /// </summary>
    public void GoNextLevel()
    {
        if (CurrentLevelCtrl != null)
        {
            // DestroyImmediate removes the previous level at once rather than at the end of the
            // frame, so it is gone before its replacement is created under the same parent.
            DestroyImmediate(CurrentLevelCtrl.gameObject);
        }

        NextToGoType = ENextToGoType.Normal;

        NotCalculateThingCtrl.DestroyAllThings();

        LevelNumber++;

        CurrentLevelCtrl = CreateLevel(LevelNumber);

        CurrentLevelCtrl.StartLevel();

        NotCalculateThingCtrl.CalculateAndReleaseThings();

        ResetScore();

        RuntimeExtra.ResetInLevelStart();

        // Adds 7 percentage points of extra score for the coming level. CurrentLevelFinishDo
        // applies this rate and clears it.
        if (Illumination == EIllumination.Flare)
        {
            EXScoreRate += 7;
        }
    }

    /// <summary>
    /// Makes a child GameObject holding a new EndlessLevelCtrl with the given level number and an
    /// empty WaveCtrl array. GetWaveCntByLevelNumber sizes the array and gives one slot for every
    /// level.
    /// </summary>
    public EndlessLevelCtrl CreateLevel(int levelNumber)
    {
        var go = new GameObject("EndlessLevelCtrl");
        go.transform.SetParent(transform);
        var sec = go.AddComponent<EndlessLevelCtrl>();
        sec.Level = levelNumber;
        int cnt = GetWaveCntByLevelNumber(levelNumber);
        sec.Waves = new WaveCtrl[cnt];
        return sec;
    }

    public int GetWaveCntByLevelNumber(int levelNumber)
    {
        return 1;
    }

    public void CurrentLevelFinishDo()
    {
        //this level finished time
        NoDamageCombo++;
        // After the increment, a combo above zero pays combo x 25 x NextNoDMGMulti. For example, a
        // third clean level with multiplier 2 gives 3 x 25 x 2 = 150, added to the run total.
        if (NoDamageCombo > 0)
        {
            NoDamageComboScoreThisLevel = NoDamageCombo * 25 * NextNoDMGMulti;
            ScoreGotInRuntime += NoDamageComboScoreThisLevel;
        }

        if (EXScoreRate > 0)
        {
            // The extra score is EXScoreRate percent of the base score, truncated: base 230 at
            // rate 7 gives (int)16.1 = 16. It is added to both the level's base score and the run
            // total.
            int more_score = (int)(BaseScoreThisLevel * (EXScoreRate / 100f));
            BaseScoreThisLevel += more_score;
            ScoreGotInRuntime += more_score;
            UnityEngine.Debug.Log("EXScoreRate:" + EXScoreRate + ", extra score: " + more_score);
        }
        // The rate is recorded and then zeroed, so the next level starts from zero before
        // GoNextLevel adds the Flare share.
        LastLevelEXScoreRate = EXScoreRate;
        EXScoreRate = 0;
        NextNoDMGMulti = 1;
        RuntimeExtra.ResetInLevelEnd();

        // Statistics cached during the level are saved at every level end.
        GamePlayCtrl.Instance.RuntimeStat.SaveCaches();

        // Only Arcade sub mode opens the completion panel, whose confirm action triggers
        // GoNextLevel. In RandomRun nothing here opens it.
        if (SubMode == ESubMode.Arcade)
        {
            UICanvas.Instance.PanelEndlessLevelComplete.OpenAdapt();
        }
        
    }

    /// <summary>
    /// Never true in Flare mode. Otherwise levels 6-7 and 9-10 may draw boss phase 1, and levels
    /// 12-13 and 15-16 phase 2, each phase at most once. A draw passes when RandomIdx(100, false)
    /// is below 25 for the first pair and below 20 for the second. For example, at level 9 with
    /// phase 1 unseen, a roll of 15 sets BossP1Lv2 and returns true.
    /// </summary>
    public bool ShouldEnterBossRoom()
    {
        if (Illumination == EIllumination.Flare)
        {
            return false;
        }

        if (!_hasMeetBossP1 && (LevelNumber == 6 || LevelNumber == 7))
        {
            if (RandomUtil.RandomIdx(100, false) < 25)
            {
                _hasMeetBossP1 = true;
                NextToGoType = ENextToGoType.BossP1Lv1;
            }
        }
        else if (!_hasMeetBossP1 && (LevelNumber == 9 || LevelNumber == 10))
        {
            if (RandomUtil.RandomIdx(100, false) < 20)
            {
                _hasMeetBossP1 = true;
                NextToGoType = ENextToGoType.BossP1Lv2;
            }
        }
        else if (!_hasMeetBossP2 && (LevelNumber == 12 || LevelNumber == 13))
        {
            if (RandomUtil.RandomIdx(100, false) < 25)
            {
                _hasMeetBossP2 = true;
                NextToGoType = ENextToGoType.BossP2Lv1;
            }
        }
        else if (!_hasMeetBossP2 && (LevelNumber == 15 || LevelNumber == 16))
        {
            if (RandomUtil.RandomIdx(100, false) < 20)
            {
                _hasMeetBossP2 = true;
                NextToGoType = ENextToGoType.BossP2Lv2;
            }
        }

        // This tests the stored type, not only this call's draw. A boss type set earlier in the
        // same level keeps returning true until GoNextLevel resets it.
        if (NextToGoType != ENextToGoType.Normal
            && NextToGoType != ENextToGoType.HugeWaveLv1
            && NextToGoType != ENextToGoType.HugeWaveLv2)
        {
            return true;
        }

        return false;
    }

    public void SetHasEnteredBossRoom()
    {
    }

    /// <summary>
    /// The count never goes below zero. CanUseRestoreHP and GetCanRestoreCnt read the same counter.
    /// </summary>
    public void UseRestoreHP()
    {
        if (_restoreCanUseRuntime > 0)
        {
            _restoreCanUseRuntime--;
        }
    }

    public bool CanUseRestoreHP()
    {
        return _restoreCanUseRuntime > 0;
    }

    public int GetCanRestoreCnt()
    {
        return _restoreCanUseRuntime;
    }

    /// <summary>
    /// Builds gun offers from this level's reward config. Guns already in either slot are removed,
    /// preparePickCnt names are drawn by weight without repeats, and from level 4 on each offer
    /// gets a random upgrade level near the best one the player holds.
    /// </summary>
    public Item[] GetGunCategoryItems(int preparePickCnt = 2)
    {
        var arcadeConfRaw = GamePlayCtrl.Instance.EndlessLevelConf.GetLevelRewardConf(LevelNumber);
        // Names are blanked on these Clone() results, not on the arrays of arcadeConfRaw.
        var arcadeConf = new ArcadeLevelRewardConf.ItemRewardConf[arcadeConfRaw.Guns.Length];

        for (int i = 0; i < arcadeConfRaw.Guns.Length; ++i)
        {
            arcadeConf[i] = arcadeConfRaw.Guns[i].Clone();
        }
        
        // Holds the type names of the guns in the two slots. An empty slot leaves null there,
        // which the loop below skips.
        string[] has = new string[2];
        if (GamePlayCtrl.Instance.Player.GunPackage.Slot0Item != null)
            has[0] = GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name;
        if (GamePlayCtrl.Instance.Player.GunPackage.Slot1Item != null)
            has[1] = GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name;
        for (int i = 0; i < 2; ++i)
        {
            if (string.IsNullOrEmpty(has[i]))
            {
                continue;
            }
            // Because of the break, only the first config entry with the same class name is
            // blanked.
            for (int j = 0; j < arcadeConf.Length; ++j)
            {
                if (arcadeConf[j].ItemClassName == has[i])
                {
                    arcadeConf[j].ItemClassName = string.Empty;
                    break;
                }
            }
        }

        var avaliable = new List<ArcadeLevelRewardConf.ItemRewardConf>();
        for (int i = 0; i < arcadeConf.Length; ++i)
        {
            if (!string.IsNullOrEmpty(arcadeConf[i].ItemClassName))
            {
                avaliable.Add(arcadeConf[i]);
            }
        }

        var name_pick = new string[preparePickCnt];

        // This is a weighted draw without replacement, with weights rebuilt from what remains each
        // round. For example, with weights 10, 30 and 60, picking the third leaves 10 and 30 for
        // the next draw.
        for (int i = 0; i < preparePickCnt; ++i)
        {
            int[] arr_w = new int[avaliable.Count];
            for (int j = 0; j < avaliable.Count; ++j)
            {
                arr_w[j] = avaliable[j].RandomWeight;
            }
            int idx = RandomUtil.RandomIdxUseWeight(arr_w);
            name_pick[i] = avaliable[idx].ItemClassName;
            avaliable.RemoveAt(idx);
        }

        // upLv becomes the higher UpgradeLevel of the two gun slots, ignoring empty slots.
        int upLv = 0;
        var gun1 = GamePlayCtrl.Instance.Player.GunPackage.Slot0;
        var gun2 = GamePlayCtrl.Instance.Player.GunPackage.Slot1;

        if (gun1 != null && gun1.UpgradeLevel > upLv)
        {
            upLv = gun1.UpgradeLevel;
        }
        if (gun2 != null && gun2.UpgradeLevel > upLv)
        {
            upLv = gun2.UpgradeLevel;
        }

        // The range is the best level and up to two below it, clamped to 1. For example, best 5
        // gives Random.Range(3, 6), so 3 to 5, because the int maximum is exclusive. With no
        // upgraded gun it gives Range(1, 2), which is always 1.
        int minUpLv = upLv - 2;
        if (minUpLv < 1)
        {
            minUpLv = 1;
        }
        if (upLv < 1)
        {
            upLv = 1;
        }

        var ret = new Item[preparePickCnt];
        for (int i = 0; i < name_pick.Length; ++i)
        {
            ret[i] = DevCtrl.GetWeaponItemByNameString(name_pick[i]);
            // Below level 4, offered guns keep the upgrade level the item starts with.
            if (LevelNumber >= 4)
            {
                var twp = (WeaponItem)ret[i];
                twp.SetUpgradeLv(UnityEngine.Random.Range(minUpLv, upLv + 1));
            }
        }
        return ret;
    }

    /// <summary>
    /// Works like the gun offer, but it also drops locked or disabled skills and, in Flare mode,
    /// the back light and flash light skills. It weights new unlocks heavily, and it shrinks the
    /// offer when too few skills remain instead of failing.
    /// </summary>
    public Item[] GetSkillCategoryItems(int preparePickCnt = 2)
    {
        var arcadeConfRaw = GamePlayCtrl.Instance.EndlessLevelConf.GetLevelRewardConf(LevelNumber);
        var arcadeConf = new ArcadeLevelRewardConf.ItemRewardConf[arcadeConfRaw.Skills.Length];

        for (int i = 0; i < arcadeConfRaw.Skills.Length; ++i)
        {
            arcadeConf[i] = arcadeConfRaw.Skills[i].Clone();
        }

        string[] has = new string[2];
        if (GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item != null)
            has[0] = GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item.GetType().Name;
        if (GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item != null)
            has[1] = GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item.GetType().Name;
        for (int i = 0; i < 2; ++i)
        {
            if (string.IsNullOrEmpty(has[i]))
            {
                continue;
            }
            for (int j = 0; j < arcadeConf.Length; ++j)
            {
                if (arcadeConf[j].ItemClassName == has[i])
                {
                    arcadeConf[j].ItemClassName = string.Empty;
                    break;
                }
            }
        }
        // GetAllSkillItem(false) lists the skill items to test. Each one that is locked or
        // disabled loses its first matching config entry.
        var skillItems = SkillItemMgr.GetAllSkillItem(false);
        for (int i = 0; i < skillItems.Count; ++i)
        {
            if (!skillItems[i].HasUnlocked() || !skillItems[i].IsEnabled())
            {
                string tp = skillItems[i].GetType().Name;
                for (int j = 0; j < arcadeConf.Length; ++j)
                {
                    if (arcadeConf[j].ItemClassName == tp)
                    {
                        arcadeConf[j].ItemClassName = string.Empty;
                        break;
                    }
                }
            }
        }

        // In Flare mode the SIBackLight and SIFlashLight entries leave the pool.
        for (int i = 0; i < arcadeConf.Length; ++i)
        {
            if (Illumination == EIllumination.Flare)
            {
                if (arcadeConf[i].ItemClassName == "SIBackLight" || arcadeConf[i].ItemClassName == "SIFlashLight")
                {
                    arcadeConf[i].ItemClassName = string.Empty;
                }
            }
        }

        var avaliable = new List<ArcadeLevelRewardConf.ItemRewardConf>();
        for (int i = 0; i < arcadeConf.Length; ++i)
        {
            if (!string.IsNullOrEmpty(arcadeConf[i].ItemClassName))
            {
                avaliable.Add(arcadeConf[i]);
            }
        }

        // With fewer skills left than asked for, only those left are offered.
        if (avaliable.Count < preparePickCnt)
        {
            preparePickCnt = avaliable.Count;
        }

        var name_pick = new string[preparePickCnt];

        for (int i = 0; i < preparePickCnt; ++i)
        {
            int[] arr_w = new int[avaliable.Count];
            for (int j = 0; j < avaliable.Count; ++j)
            {
                arr_w[j] = avaliable[j].RandomWeight;

                // A newly unlocked skill weighs 100 times its config weight in every draw, so
                // weight 5 becomes 500 and is picked far more often.
                if (UpgradeAbleItem.IsNewUnlockedItem(avaliable[j].ItemClassName))
                {
                    arr_w[j] = arr_w[j] * 100;
                    UnityEngine.Debug.Log("new item:" + avaliable[j].ItemClassName);
                }
            }
            int idx = RandomUtil.RandomIdxUseWeight(arr_w);
            name_pick[i] = avaliable[idx].ItemClassName;
            avaliable.RemoveAt(idx);
        }
        var ret = new Item[preparePickCnt];
        for (int i = 0; i < name_pick.Length; ++i)
        {
            ret[i] = DevCtrl.GetSkillItemByNameString(name_pick[i]);
        }
        return ret;
    }

    /// <summary>
    /// Turns each config ability into the concrete item to offer. An ability the player is not
    /// using maps to its first-level item, and one in use maps to its next level or is dropped when
    /// there is none. Names change from the Ability form to the AI item form by replacing "Ability"
    /// with "AI". Returns null when fewer than preparePickCnt candidates remain.
    /// </summary>
    public Item[] GetAbilityCategoryItems(int preparePickCnt = 2)
    {
        var arcadeConfRaw = GamePlayCtrl.Instance.EndlessLevelConf.GetLevelRewardConf(LevelNumber);
        var arcadeConf = new ArcadeLevelRewardConf.ItemRewardConf[arcadeConfRaw.Abilities.Length];

        for (int i = 0; i < arcadeConfRaw.Abilities.Length; ++i)
        {
            arcadeConf[i] = arcadeConfRaw.Abilities[i].Clone();
        }

        // The Engineer gets LightningStrike in place of DefenseBall, at twice that entry's weight:
        // 15 becomes 30.
        if (Charactor == ArcadeLevelModeCtrl.ECharactor.Engineer)
        {
            for (int i = 0; i < arcadeConf.Length; ++i)
            {
                if (arcadeConf[i].ItemClassName == "DefenseBall")
                {
                    arcadeConf[i].ItemClassName = "LightningStrike";
                    arcadeConf[i].RandomWeight = arcadeConf[i].RandomWeight * 2;
                }
            }
        }

        // Init runs before the AbilityRelationMgr name lookups below.
        AbilityRelationMgr.Init();



        for (int i = 0; i < arcadeConf.Length; ++i)
        {
            // The player's in-use ability for this config name decides the branch. Null means the
            // ability is not in use.
            Ability tab = GamePlayCtrl.Instance.Player.AbilityPacakge.GetUsingByName(arcadeConf[i].ItemClassName);
            UnityEngine.Debug.Log("Item Name:" + arcadeConf[i].ItemClassName + " ab is " + tab);
            if (tab == null)
            {
                string tname = AbilityRelationMgr.GetFirstLvNameByAbilityName(arcadeConf[i].ItemClassName);
                if (!string.IsNullOrEmpty(tname))
                {
                    var itm = DevCtrl.GetAbilityItemByNameString(tname.Replace("Ability", "AI"));
                    if (itm != null)
                    {
                        // Locked or disabled first-level items are removed from the pool.
                        if (!itm.HasUnlocked() || !itm.IsEnabled())
                        {
                            arcadeConf[i].ItemClassName = string.Empty;
                        }
                        else
                        {
                            string tid = tname.Replace("Ability", "AI");
                            arcadeConf[i].ItemClassName = tid;
                            //charactor limit
                            if (Charactor == ArcadeLevelModeCtrl.ECharactor.Barbarrian && tid == "AIMaxHPLv1")
                            {
                                arcadeConf[i].ItemClassName = string.Empty;
                            }
                            // The Thug never gets AISkillCDLv1, just as the Barbarrian never gets
                            // AIMaxHPLv1 above.
                            if (Charactor == ArcadeLevelModeCtrl.ECharactor.Thug && tid == "AISkillCDLv1")
                            {
                                arcadeConf[i].ItemClassName = string.Empty;
                            }
                            //flare mode limit
                            if (Illumination == EIllumination.Flare)
                            {
                                // These three first-level items are removed in Flare mode. The
                                // check applies only in this branch, where the ability is not yet
                                // in use.
                                if (tid == "AIFlareShockLv1" || tid == "AICenterLightLv1" || tid == "AIVisionLv1")
                                {
                                    arcadeConf[i].ItemClassName = string.Empty;
                                }
                            }

                        }

                    }

                }
            }
            else
            {
                // For an ability in use, its next level replaces the entry. An empty result means
                // there is no next level, so the entry is dropped.
                string tName = AbilityRelationMgr.GetNextLvNameByAbilityName(tab.GetType().Name);
                if (string.IsNullOrEmpty(tName))
                {
                    arcadeConf[i].ItemClassName = string.Empty;
                }
                else
                {
                    string tid = tName.Replace("Ability", "AI");
                    arcadeConf[i].ItemClassName = tid;
                }
            }

        }
        var avaliable = new List<ArcadeLevelRewardConf.ItemRewardConf>();
        for (int i = 0; i < arcadeConf.Length; ++i)
        {
            if (!string.IsNullOrEmpty(arcadeConf[i].ItemClassName))
            {
                avaliable.Add(arcadeConf[i]);
            }
        }

        // Gear-linked special abilities are appended after filtering, so the unlock, character and
        // Flare checks above do not apply to them.
        FillSpAbilityToPool(avaliable);

        string tempout = string.Empty;
        for (int i = 0; i < avaliable.Count; ++i)
        {
            tempout += avaliable[i].ItemClassName + ", ";
        }
        UnityEngine.Debug.Log("ready abilities = " + tempout);

        // The caller receives null here, not a shorter array.
        if (avaliable.Count < preparePickCnt)
        {
            return null;
        }

        var name_pick = new string[preparePickCnt];

        for (int i = 0; i < preparePickCnt; ++i)
        {
            int[] arr_w = new int[avaliable.Count];
            for (int j = 0; j < avaliable.Count; ++j)
            {
                arr_w[j] = avaliable[j].RandomWeight;
                // New unlocks get the same 100x weight boost as in the skill offer, and this also
                // applies to entries added by FillSpAbilityToPool.
                if (UpgradeAbleItem.IsNewUnlockedItem(avaliable[j].ItemClassName))
                {
                    arr_w[j] = arr_w[j] * 100;
                }
            }
            int idx = RandomUtil.RandomIdxUseWeight(arr_w);
            name_pick[i] = avaliable[idx].ItemClassName;
            avaliable.RemoveAt(idx);
        }
        var ret = new Item[preparePickCnt];
        for (int i = 0; i < name_pick.Length; ++i)
        {
            ret[i] = DevCtrl.GetAbilityItemByNameString(name_pick[i]);
        }
        return ret;
    }

    /// <summary>
    /// Appends gear-linked special abilities with fixed weights when each is unlocked, the level is
    /// high enough and the player is not already using it. AISilverBulletLv1 needs level 10 and a
    /// WIRifleGun. The machine gun and crossbow parts need level 4 and their guns. Flare shock and
    /// back light damage need level 3 and the matching skill. Shadow auto aim needs level 4 and
    /// SIShadowGun. Gun fire needs level 6 and two fire-capable guns.
    /// </summary>
    public void FillSpAbilityToPool(List<ArcadeLevelRewardConf.ItemRewardConf> readyConfList)
    {
        AbilityItem aitm = null;
        aitm = DevCtrl.GetAbilityItemByNameString("AISilverBulletLv1");
        if (aitm != null && aitm.HasUnlocked())
        {
            if (LevelNumber >= 10)
            {
                bool has_gun = false;
                // Either slot counts. Slot1Item is checked only when Slot0Item is not the rifle.
                if (GamePlayCtrl.Instance.Player.GunPackage.Slot0Item != null && GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WIRifleGun")
                {
                    has_gun = true;
                }
                else if (GamePlayCtrl.Instance.Player.GunPackage.Slot1Item != null && GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WIRifleGun")
                {
                    has_gun = true;
                }

                if (has_gun)
                {
                    // This entry tests State against NotUsing, where the others call IsUsing().
                    if (GamePlayCtrl.Instance.Player.AbilityPacakge.SilverBulletLv1.State == Ability.EState.NotUsing)
                    {
                        var cr = new ArcadeLevelRewardConf.ItemRewardConf();
                        cr.ItemClassName = "AISilverBulletLv1";
                        // The weight is fixed here rather than read from config. It can still be
                        // multiplied by 100 in GetAbilityCategoryItems if the item is newly
                        // unlocked.
                        cr.RandomWeight = 2000;
                        readyConfList.Add(cr);
                    }
                }
            }

        }

        aitm = DevCtrl.GetAbilityItemByNameString("AIMachinegunCmpntLv1");
        if (aitm != null && aitm.HasUnlocked())
        {
            if (LevelNumber >= 4)
            {
                bool has_gun = false;
                if (GamePlayCtrl.Instance.Player.GunPackage.Slot0Item != null && GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WIMachineGun")
                {
                    has_gun = true;
                }
                else if (GamePlayCtrl.Instance.Player.GunPackage.Slot1Item != null && GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WIMachineGun")
                {
                    has_gun = true;
                }

                if (has_gun)
                {
                    if (!GamePlayCtrl.Instance.Player.AbilityPacakge.MachinegunCmpntLv1.IsUsing())
                    {
                        var cr = new ArcadeLevelRewardConf.ItemRewardConf();
                        cr.ItemClassName = "AIMachinegunCmpntLv1";
                        cr.RandomWeight = 1600;
                        readyConfList.Add(cr);
                    }
                }
            }

        }

        aitm = DevCtrl.GetAbilityItemByNameString("AITriCrossbowLv1");
        if (aitm != null && aitm.HasUnlocked())
        {
            if (LevelNumber >= 4)
            {
                bool has_gun = false;
                if (GamePlayCtrl.Instance.Player.GunPackage.Slot0Item != null && GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetType().Name == "WICrossbow")
                {
                    has_gun = true;
                }
                else if (GamePlayCtrl.Instance.Player.GunPackage.Slot1Item != null && GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetType().Name == "WICrossbow")
                {
                    has_gun = true;
                }
                if (has_gun)
                {
                    if (!GamePlayCtrl.Instance.Player.AbilityPacakge.TriCrossbowLv1.IsUsing())
                    {
                        var cr = new ArcadeLevelRewardConf.ItemRewardConf();
                        cr.ItemClassName = "AITriCrossbowLv1";
                        cr.RandomWeight = 1600;
                        readyConfList.Add(cr);
                    }
                }
            }

        }

        aitm = DevCtrl.GetAbilityItemByNameString("AIFlareShockLv1");
        if (aitm != null && aitm.HasUnlocked())
        {
            if (LevelNumber >= 3)
            {
                bool tahas = false;
                if (GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item != null && GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item.GetType().Name == "SIFlashLight")
                {
                    tahas = true;
                }
                else if (GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item != null && GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item.GetType().Name == "SIFlashLight")
                {
                    tahas = true;
                }
                if (tahas)
                {
                    if (!GamePlayCtrl.Instance.Player.AbilityPacakge.FlareShockLv1.IsUsing())
                    {
                        var cr = new ArcadeLevelRewardConf.ItemRewardConf();
                        cr.ItemClassName = "AIFlareShockLv1";
                        cr.RandomWeight = 1600;
                        readyConfList.Add(cr);
                    }
                }
            }

        }

        aitm = DevCtrl.GetAbilityItemByNameString("AIBackLightDamageLv1");
        if (aitm != null && aitm.HasUnlocked())
        {
            if (LevelNumber >= 3)
            {
                bool tahas = false;
                if (GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item != null && GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item.GetType().Name == "SIBackLight")
                {
                    tahas = true;
                }
                else if (GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item != null && GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item.GetType().Name == "SIBackLight")
                {
                    tahas = true;
                }
                if (tahas)
                {
                    if (!GamePlayCtrl.Instance.Player.AbilityPacakge.BackLightDamageLv1.IsUsing())
                    {
                        var cr = new ArcadeLevelRewardConf.ItemRewardConf();
                        cr.ItemClassName = "AIBackLightDamageLv1";
                        cr.RandomWeight = 1600;
                        readyConfList.Add(cr);
                    }
                }
            }

        }

        aitm = DevCtrl.GetAbilityItemByNameString("AIShadowAutoAimLv1");
        if (aitm != null && aitm.HasUnlocked())
        {
            if (LevelNumber >= 4)
            {
                bool tahas = false;
                if (GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item != null && GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item.GetType().Name == "SIShadowGun")
                {
                    tahas = true;
                }
                else if (GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item != null && GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item.GetType().Name == "SIShadowGun")
                {
                    tahas = true;
                }
                if (tahas)
                {
                    if (!GamePlayCtrl.Instance.Player.AbilityPacakge.ShadowAutoAimLv1.IsUsing())
                    {
                        var cr = new ArcadeLevelRewardConf.ItemRewardConf();
                        cr.ItemClassName = "AIShadowAutoAimLv1";
                        cr.RandomWeight = 2000;
                        readyConfList.Add(cr);
                    }
                }
            }

        }

        aitm = DevCtrl.GetAbilityItemByNameString("AIGunFireLv1");
        // GunFire needs to be unlocked and both gun slots filled with fire types other than None.
        if (aitm != null && aitm.HasUnlocked() && LevelNumber >= 6)
        {
            // This check uses the Gun objects in Slot0 and Slot1, not the Slot0Item and Slot1Item
            // used by the other checks.
            if (!GamePlayCtrl.Instance.Player.AbilityPacakge.GunFireLv1.IsUsing())
            {
                bool tahas = true;
                if (GamePlayCtrl.Instance.Player.GunPackage.Slot0 == null || GamePlayCtrl.Instance.Player.GunPackage.Slot1 == null)
                {
                    tahas = false;
                }
                if (GamePlayCtrl.Instance.Player.GunPackage.Slot0 != null && GamePlayCtrl.Instance.Player.GunPackage.Slot0.GunFireType == Gun.EGunFireType.None)
                {
                    tahas = false;
                }
                if (GamePlayCtrl.Instance.Player.GunPackage.Slot1 != null && GamePlayCtrl.Instance.Player.GunPackage.Slot1.GunFireType == Gun.EGunFireType.None)
                {
                    tahas = false;
                }
                if (tahas)
                {
                    var cr = new ArcadeLevelRewardConf.ItemRewardConf();
                    cr.ItemClassName = "AIGunFireLv1";
                    cr.RandomWeight = 2000;
                    readyConfList.Add(cr);
                }
            }
        }
    }
}
