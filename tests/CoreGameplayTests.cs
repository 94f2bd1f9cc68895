// Core gameplay on the scene that example/ builds: a singleton gone at shutdown stays gone, a
// bullet recycled into the run's pool comes back reset (a timed death of its earlier use left
// behind), a wave spawns from its pool and lasts while an enemy lives, an Arcade enemy gets a turn
// speed of its own and dies once when it walks on past the guard, a level of three waves starts
// each wave when the one before ends, and dragging the floating stick turns the light.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CoreGameplayTests : GameTest
{
    /// <summary>A player who passed the tutorial starts the program and waits for the menu.</summary>
    static void Boot()
    {
        GameStatistic.SaveAddition(GameStatistic.EItem.PassTutorialCnt, 1);
        BootToMenu();
    }

    static Enemy[] LiveEnemies()
    {
        return Object.FindObjectsOfType<Enemy>().Where(e => !e.HasDead()).ToArray();
    }

    [Fact]
    public void WhenTheAppClosesARunThatOutlivesTheCanvasFindsNoCanvasAndMakesNone()
    {
        Boot();
        Program.StartArcade();

        // the canvas goes first; the run's OnDestroy then asks for it
        Object.DestroyImmediate(UICanvas.Instance.gameObject);
        Object.DestroyImmediate(GamePlayCtrl.Instance.GamePlay);
        Assert.Null(Object.FindObjectOfType<UICanvas>());
        Assert.True(UICanvas.Instance == null);
        NoErrors();
    }

    [Fact]
    public void ARecycledBulletIsFetchedAgainFromTheRunsPoolWithItsStateReset()
    {
        Boot();
        Program.StartArcade();
        GamePlayObjMgr pools = GamePlayCtrl.Instance.PlayObjMgr;
        Transform runtimeParent = GamePlayCtrl.Instance.BulletRuntimeParent;

        Bullet bullet = pools.GetBulletByName("Bullet", runtimeParent);
        int firstIdx = bullet.Idx;
        bullet.OnBeHit(null, bullet.HPMax);
        Assert.True(bullet.HasDead());
        Assert.False(bullet.gameObject.activeSelf);
        Assert.Same(pools.GetPool(GamePlayObjMgr.BULLETS_POOLS_DIR + "/BulletPool").transform, bullet.transform.parent);

        Bullet again = pools.GetBulletByName("Bullet", runtimeParent);
        Assert.Same(bullet, again);
        Assert.True(again.gameObject.activeSelf);
        Assert.Same(runtimeParent, again.transform.parent);
        Assert.False(again.HasDead());
        Assert.True(again.GetComponent<CircleCollider2D>().enabled);
        Assert.True(again.GetComponent<Movement>().Runable);
        Assert.NotEqual(firstIdx, again.Idx);
        NoErrors();
    }

    [Fact]
    public void ABulletThatDiesAfterADelayLivesItsWholeDelayAgainWhenReusedEarly()
    {
        Boot();
        Program.StartArcade();
        GamePlayObjMgr pools = GamePlayCtrl.Instance.PlayObjMgr;
        Transform runtimeParent = GamePlayCtrl.Instance.BulletRuntimeParent;
        // a bullet whose prefab gives it a second to live
        Bullet template = pools.GetPool(GamePlayObjMgr.BULLETS_POOLS_DIR + "/BulletPool").Template.GetComponent<Bullet>();
        template.DelayToDie = true;
        template.DelayToDieDuratin = 1f;

        // half a second after it is fired it leaves the arena and goes back to the pool
        Bullet bullet = pools.GetBulletByName("Bullet", runtimeParent);
        Engine.Run(0.5f);
        bullet.transform.position = new Vector3(20f, 0f, 0f);
        Engine.Frame();
        Assert.False(bullet.gameObject.activeSelf);

        // fired again from the middle
        Assert.Same(bullet, pools.GetBulletByName("Bullet", runtimeParent));
        bullet.transform.position = Vector3.zero;
        Engine.Run(0.8f);
        Assert.True(bullet.gameObject.activeSelf);
        Engine.Run(0.3f);
        Assert.False(bullet.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void AWaveSpawnsFromItsPoolAndDoesNotEndWhileOneOfItsEnemiesLives()
    {
        Boot();
        UICanvas canvas = UICanvas.Instance;
        canvas.PanelMain.OpenMissionPanel();
        Engine.Frame();
        canvas.PanelMissions.MissionBlockGrids.GetComponentsInChildren<UIMissionItem>(true)[0].Btn.onClick.Invoke();
        Assert.True(Engine.RunUntil(() => LiveEnemies().Length == 2, 5f));
        Engine.Frame();

        // mission 1's wave: two enemies, each to go back to the spawner that pools them
        WaveCtrl wave = GamePlayCtrl.Instance.MissionMode.CurrMission.Waves.Single();
        Transform spawner = wave.Steps[0].Spawner.transform;
        Enemy[] enemies = LiveEnemies();
        Assert.All(enemies, e => Assert.Same(spawner, e.GetWrap().GetComponent<PoolItemTag>().ToRecycleParent));
        Assert.All(enemies, e => Assert.Equal("Enemy001_wrap", e.GetWrap().name));

        enemies[0].OnDead(null);
        Engine.Run(1f);
        Assert.True(wave.IsInvoking());
        Assert.False(canvas.PanelMissionComplete.gameObject.activeSelf);

        enemies[1].OnDead(null);
        Engine.Run(0.5f);
        Assert.False(wave.IsInvoking());
        Assert.True(canvas.PanelMissionComplete.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void AnArcadeEnemyIsGivenATurnSpeedOfItsOwnThatMayAlsoBeFaster()
    {
        // the level's spawner varies each enemy it brings: the turn speed, 1 in the prefab, moves
        // by up to 30% up or down (with this seed, up) and half the time turns the other way
        Boot();
        Program.StartArcade();
        Assert.True(Engine.RunUntil(() => LiveEnemies().Length == 1, 20f));
        Assert.InRange(System.Math.Abs(LiveEnemies()[0].GetComponent<LinarMovement>().LRotater.Speed), 1.001f, 1.3f);
        NoErrors();
    }

    [Fact]
    public void AnEnemyThatWalksOnPastTheGuardDiesOnceOutThere()
    {
        // level 1's first enemy, left alone, walks in through the guard and on to local y -3
        Boot();
        Program.StartArcade();
        Assert.True(Engine.RunUntil(() => LiveEnemies().Length == 1, 20f));
        Enemy enemy = LiveEnemies()[0];
        Assert.True(Engine.RunUntil(() => enemy.HasDead(), 15f));
        Engine.Run(0.5f);
        Assert.True(enemy == null);
        Assert.Equal(1, GamePlayCtrl.Instance.ArcadeLevelMode.StarGotInRuntime);
        NoErrors();
    }

    [Fact]
    public void ALevelOfThreeWavesStartsTheNextOnlyWhenOneEnds()
    {
        // Normal's level 8 without the boss room: three waves
        Boot();
        GamePlayCtrl.Instance.Dev.DevMode = DevCtrl.EDevMode.ArcadeModeDev;
        GamePlayCtrl.Instance.Dev.ArcadeStartLevel = 8;
        Program.StartArcade();
        ArcadeLevelCtrl level = GamePlayCtrl.Instance.ArcadeLevelMode.CurrentLevelCtrl;
        Assert.Equal(8, level.Level);
        Assert.Equal(3, level.Waves.Length);
        Assert.Equal(0, level.CurrentIdx);
        Assert.True(level.Waves[0].IsInvoking());
        Assert.False(level.Waves[1].IsInvoking());

        // each enemy of the first wave dies as it comes, until the second wave starts
        Assert.True(Engine.RunUntil(() =>
        {
            foreach (Enemy enemy in GamePlayCtrl.Instance.EnemyParent.GetComponentsInChildren<Enemy>())
            {
                if (!enemy.HasDead())
                {
                    enemy.OnDead(null);
                }
            }
            return level.CurrentIdx == 1;
        }, 60f));
        Assert.False(level.Waves[0].IsInvoking());
        Assert.True(level.Waves[1].IsInvoking());
        Assert.False(level.Waves[2].IsInvoking());
        Assert.Equal("Wave 2", UICanvas.Instance.TipWaveStart.WaveText.text);
        Assert.False(UICanvas.Instance.PanelChooseItem.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void DraggingTheFloatingStickTurnsTheLight()
    {
        Boot();
        Program.UseFloatingStick();
        Program.StartArcade();
        GameObject stickGo = UICanvas.Instance.PanelGamePlay.FloatJoysticks[0];
        Assert.True(stickGo.activeInHierarchy);
        AdvancedFloatingJoystick stick = stickGo.GetComponent<AdvancedFloatingJoystick>();
        Transform aim = GamePlayCtrl.Instance.LightSector.ShootAtPoint;
        float reach = aim.position.magnitude;

        // a drag to the right of the touch turns the light to the right
        stick.OnPointerDown(new PointerEventData { position = new Vector2(200f, 200f) });
        stick.OnDrag(new PointerEventData { position = new Vector2(260f, 200f) });
        stick.OnPointerUp(new PointerEventData { position = new Vector2(260f, 200f) });
        Engine.Run(0.5f);
        Assert.Equal(reach, aim.position.x, 3);
        Assert.Equal(0f, aim.position.y, 3);
        NoErrors();
    }
}
