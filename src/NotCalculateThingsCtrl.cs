/*
 * Spawns the extra objects of an endless level that sit apart from the normal enemy set: wall
 * pushers, protect bars, bonus snakes, mandras, chests and sekiro, plus a portal and a defense gun
 * that are switched on. CalculateAndReleaseThings is the per-level entry. It uses flags set
 * earlier by ShouldReleaseSekiro, ShouldCreateChest and NextExtraStick, rolls for helpers and
 * bonus creatures, and schedules spawns with Invoke. Under Flare, snakes and mandras only set a
 * flag, and a later CheckAndRelease call spawns them. DestroyAllThings hides the portal and gun,
 * cleans the group and asks for a light rebuild.
 */
using UnityEngine;

public class NotCalculateThingsCtrl : MonoBehaviour
{
    /// <summary>
    /// Each spawn copies these templates with Instantiate, and the copy takes the template's name.
    /// </summary>
    public EnemyWrapBase WallPusherTpl;
    public EnemyWrapBase BonusSnakeTpl;
    public EnemyWrapBase MandraTpl;
    public EnemyWrapBase ProtectBarTpl;
    public EnemyWrapBase ChestTpl;
    public EnemyWrapBase SekiroTpl;

    /// <summary>
    /// The portal is not spawned. Its existing object is switched on by the helper roll and off by
    /// DestroyAllThings.
    /// </summary>
    public Portal PortalRuntime;
    public ShowChestItemEffect ChestItemEffect;
    /// <summary>
    /// The last chest roll writes this item, and ShowChestItemEffect reads it when it shows and
    /// applies the reward.
    /// </summary>
    public Item ItemInChest;
    public bool MoreChest;
    public bool ThisLevelNeedChest;
    public GameObject DefenseGun;
    public bool NextExtraStick;

    /// <summary>
    /// The delayed Set calls under Flare set these flags. The matching Release method clears each
    /// one, whether it was called directly or through CheckAndRelease.
    /// </summary>
    private bool _nextFlareShowBonusSnake;
    private bool _nextFlareShowMandra;

    /// <summary>
    /// This is the level of the last successful chest roll. The chest chance grows with the number
    /// of levels since then.
    /// </summary>
    private int _lastChestLevel = 1;
    /// <summary>
    /// ShouldReleaseSekiro sets this flag, and CalculateAndReleaseThings clears it when it
    /// schedules the spawn.
    /// </summary>
    private bool _shouldReleaseSekiro;

    public void ReleaseWallPusher(int cnt = 1)
    {
        // Wall pushers, protect bars, snakes and mandras go under NotCalculateParent, while chest
        // and sekiro go under the enemy parent's own transform.
        GameObject wallPusher = GameObject.Instantiate(WallPusherTpl.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.NotCalculateParent);
        wallPusher.gameObject.name = WallPusherTpl.name;
        wallPusher.gameObject.SetActive(true);
        // This gives a random whole-degree spin about z, so each pusher starts at a different
        // angle.
        int angle = RandomUtil.RandomIdx(360);
        wallPusher.transform.Rotate(new Vector3(0.0f, 0.0f, angle));
        EnemyWrapBase enemyWrap = wallPusher.GetComponent<EnemyWrapBase>();
        if (enemyWrap != null)
        {
            enemyWrap.TheEnemy.gameObject.SetActive(true);
            // The new enemy gets the next monster index, and that same value becomes its sprite
            // sorting order.
            enemyWrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            if (enemyWrap.TheEnemy.SR != null)
            {
                enemyWrap.TheEnemy.SR.sortingOrder = enemyWrap.TheEnemy.Idx;
            }
        }
    }

    public void ReleaseProtectBar()
    {
        GameObject protectBar = GameObject.Instantiate(ProtectBarTpl.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.NotCalculateParent);
        protectBar.gameObject.name = ProtectBarTpl.name;
        protectBar.gameObject.SetActive(true);
        int angle = RandomUtil.RandomIdx(360);
        protectBar.transform.Rotate(new Vector3(0.0f, 0.0f, angle));
        EnemyWrapBase enemyWrap = protectBar.GetComponent<EnemyWrapBase>();
        if (enemyWrap != null)
        {
            enemyWrap.TheEnemy.gameObject.SetActive(true);
            enemyWrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            if (enemyWrap.TheEnemy.SR != null)
            {
                enemyWrap.TheEnemy.SR.sortingOrder = enemyWrap.TheEnemy.Idx;
            }
        }
    }

    public void SetNextFlareShowBonusSnake()
    {
        _nextFlareShowBonusSnake = true;
    }

    public void ReleaseBonusSnake()
    {
        GameObject bonusSnake = GameObject.Instantiate(BonusSnakeTpl.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.NotCalculateParent);
        bonusSnake.gameObject.name = BonusSnakeTpl.name;
        bonusSnake.gameObject.SetActive(true);
        EnemyWrapBase enemyWrap = bonusSnake.GetComponent<EnemyWrapBase>();
        if (enemyWrap != null)
        {
            enemyWrap.TheEnemy.gameObject.SetActive(true);
            enemyWrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            if (enemyWrap.TheEnemy.SR != null)
            {
                enemyWrap.TheEnemy.SR.sortingOrder = enemyWrap.TheEnemy.Idx;
            }
        }
        // Clearing the flag here means a timed direct release also cancels any pending Flare
        // request.
        _nextFlareShowBonusSnake = false;
    }

    public void CheckAndReleaseBonusSnake()
    {
        if (_nextFlareShowBonusSnake)
        {
            ReleaseBonusSnake();
        }
    }

    public void SetNextFlareShowMandra()
    {
        _nextFlareShowMandra = true;
    }

    public void ReleaseMandra()
    {
        GameObject mandra = GameObject.Instantiate(MandraTpl.gameObject,
            MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.NotCalculateParent);
        mandra.gameObject.name = MandraTpl.name;
        mandra.gameObject.SetActive(true);
        EnemyWrapBase enemyWrap = mandra.GetComponent<EnemyWrapBase>();
        if (enemyWrap != null)
        {
            enemyWrap.TheEnemy.gameObject.SetActive(true);
            enemyWrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            if (enemyWrap.TheEnemy.SR != null)
            {
                enemyWrap.TheEnemy.SR.sortingOrder = enemyWrap.TheEnemy.Idx;
            }
        }
        _nextFlareShowMandra = false;
    }

    public void CheckAndReleaseMandra()
    {
        if(_nextFlareShowMandra)
        {
            ReleaseMandra();
        }
    }

    public void ReleaseChest()
    {
        GameObject chest = GameObject.Instantiate(ChestTpl.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform);
        chest.gameObject.name = ChestTpl.name;
        chest.gameObject.SetActive(true);
        EnemyWrapBase enemyWrap = chest.GetComponent<EnemyWrapBase>();
        if (enemyWrap != null)
        {
            enemyWrap.TheEnemy.gameObject.SetActive(true);
            enemyWrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            if (enemyWrap.TheEnemy.SR != null)
            {
                enemyWrap.TheEnemy.SR.sortingOrder = enemyWrap.TheEnemy.Idx;
            }
            // The wrapper, not the spawned root, is rotated to a random angle between 0 and 360
            // degrees.
            enemyWrap.transform.Rotate(0.0f, 0.0f, Random.Range(0.0f, 360.0f));
        }

        // A roll under 30 picks the first gun-category item and any other roll picks the first
        // skill-category item. The item is stored before the chest is opened.
        if (RandomUtil.RandomIdx(100) < 30)
        {
            Item[] items = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetGunCategoryItems();
            ItemInChest = items[0];
        }
        else
        {
            Item[] items = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetSkillCategoryItems();
            ItemInChest = items[0];
        }
    }

    public bool ShouldCreateChest()
    {
        // Once set, the flag keeps this returning true until CalculateAndReleaseThings clears it
        // in a Normal level.
        if (ThisLevelNeedChest)
        {
            return true;
        }

        // For example, with the last chest at level 1 and the current level 4, diffLevel is 3 and
        // the chance is 18, or 36 with MoreChest. A zero or negative difference never rolls.
        int diffLevel = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber - _lastChestLevel;

        if (diffLevel > 0)
        {
            int chance = diffLevel * 6;
            if (MoreChest)
            {
                chance = (int)(chance * 2.0f);
            }
            if (RandomUtil.RandomIdx(100) < chance)
            {
                // On success the level is recorded, so the chance drops back to 6 per level from
                // here.
                _lastChestLevel = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber;
                ThisLevelNeedChest = true;
                return true;
            }
        }

        return false;
    }

    public void ReleaseSekiro()
    {
        GameObject sekiro = GameObject.Instantiate(SekiroTpl.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform);
        sekiro.gameObject.name = SekiroTpl.name;
        sekiro.gameObject.SetActive(true);
        EnemyWrapBase enemyWrap = sekiro.GetComponent<EnemyWrapBase>();
        if (enemyWrap != null)
        {
            enemyWrap.TheEnemy.gameObject.SetActive(true);
            enemyWrap.TheEnemy.Idx = IdxMgr.GetNextMonsterIdx();
            if (enemyWrap.TheEnemy.SR != null)
            {
                enemyWrap.TheEnemy.SR.sortingOrder = enemyWrap.TheEnemy.Idx;
            }
            enemyWrap.transform.Rotate(0.0f, 0.0f, Random.Range(0.0f, 360.0f));
        }
    }

    public bool ShouldReleaseSekiro()
    {
        // Sekiro only rolls from level 5 on, at chance 15, or 22 under Flare.
        if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber >= 5)
        {
            int chance = 15;
            if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination == EndlessLevelModeCtrl.EIllumination.Flare)
            {
                chance = 22;
            }
            if (RandomUtil.RandomIdx(100) < chance)
            {
                _shouldReleaseSekiro = true;
                return true;
            }
        }
        return false;
    }

    public void ReleaseDefenseGun()
    {
        DefenseGun.SetActive(true);
    }

    public void CalculateAndReleaseThings()
    {
        if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.Normal)
        {
            // NextExtraStick is used only in a Normal level; otherwise it stays set for a later
            // Normal level.
            if (NextExtraStick)
            {
                NextExtraStick = false;
                ReleaseWallPusher();
            }
        }

        // A pending sekiro takes precedence, so the helper roll is skipped for this level. The
        // sekiro appears after 3 s.
        if (_shouldReleaseSekiro)
        {
            _shouldReleaseSekiro = false;
            Invoke("ReleaseSekiro", 3.0f);
        }
        else if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.Normal
            && RandomUtil.RandomIdx(100) < 18)
        {
            // Release Things
            int helperRoll = RandomUtil.RandomIdx(100);
            // The helper bands are: under 30 a protect bar, 30 to 59 the defense gun, 60 to 79 the
            // portal, and the rest a wall pusher.
            if(helperRoll < 30)
            {
                ReleaseProtectBar();
            }
            else if(helperRoll < 60)
            {
                ReleaseDefenseGun();
            }
            else if(helperRoll < 80)
            {
                PortalRuntime.gameObject.SetActive(true);
            }
            else
            {
                ReleaseWallPusher();
            }
        }

        // The mandra is rolled only when the snake roll fails, so at most one of the two is
        // scheduled per call.
        if (RandomUtil.RandomIdx(100) < 20)
        {
            // Release BonusSnake
            if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination == EndlessLevelModeCtrl.EIllumination.Flare)
            {
                // Under Flare the snake is not spawned. The flag is set after 8 s, and the spawn
                // waits for the next CheckAndReleaseBonusSnake call.
                Invoke("SetNextFlareShowBonusSnake", 8.0f);
            }
            else
            {
                Invoke("ReleaseBonusSnake", 10.0f);
            }
        }
        else if (RandomUtil.RandomIdx(100) < 10)
        {
            // Release Mandra
            if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.Illumination == EndlessLevelModeCtrl.EIllumination.Flare)
            {
                Invoke("SetNextFlareShowMandra", Random.Range(8.0f, 13.0f));
            }
            else
            {
                Invoke("ReleaseMandra", Random.Range(10.0f, 18.0f));
            }
        }

        if (MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextToGoType == EndlessLevelModeCtrl.ENextToGoType.Normal
            && ThisLevelNeedChest)
        {
            ThisLevelNeedChest = false;
            // The chest spawns only in Normal levels, at a random 1 to 18 s delay. In other level
            // types ThisLevelNeedChest stays true.
            Invoke("ReleaseChest", Random.Range(1.0f, 18.0f));
        }
    }

    public void DestroyAllThings()
    {
        // This switches off the portal and defense gun and cleans the enemy parent's group. It
        // also flags the light and the flashlight for rebuilding.
        PortalRuntime.gameObject.SetActive(false);
        MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.CleanAllNotCalculateThings();
        MonoSingleton<GamePlayCtrl>.Instance.NeedUpdateLight();
        MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.FlashLight.NeedToRebuild = true;
        DefenseGun.SetActive(false);
    }
}
