// Core gameplay on the stand-in engine: the singleton, the pool, a mission's level and waves, and
// the joystick turning the light.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CoreGameplayTests : GameTest
{
    class ProbeSingleton : MonoSingleton<ProbeSingleton> { }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// GamePlayCtrl with the parts waves and missions use. The player never wakes: only its HP and
    /// its money abilities (read when an enemy dies) are used.
    /// </summary>
    static GamePlayCtrl BuildGamePlay()
    {
        GamePlayCtrl gpc = new GameObject("GamePlayCtrl").AddComponent<GamePlayCtrl>();
        gpc.GamePlay = new GameObject("GamePlay");
        gpc.EnemyParent = Child(gpc.GamePlay, "EnemyParent").AddComponent<EnemyRuntimeParent>();
        gpc.BulletRuntimeParent = Child(gpc.GamePlay, "BulletRuntimeParent").transform;
        GameObject player = Child(gpc.GamePlay, "Player");
        player.SetActive(false);
        gpc.Player = player.AddComponent<GuardPlayer>();
        gpc.Player.CurrentHP = 3;
        gpc.Player.AbilityPacakge = new GuardPlayerAbilityPackage();
        gpc.Player.AbilityPacakge.MoneyLv1 = player.AddComponent<AbilityMoneyLv1>();
        gpc.Player.AbilityPacakge.MoneyLv2 = player.AddComponent<AbilityMoneyLv2>();
        gpc.RuntimeStat = new GamePlayRuntimeStat();
        gpc.RuntimeAchMgr = new GameRuntimeAchMgr();
        RunBeingPlayed();
        return gpc;
    }

    /// <summary>
    /// Mission 1 with the given number of waves, each one step whose spawner pools two enemies.
    /// </summary>
    static GamePlayCtrl BuildMission(int waveCount)
    {
        GamePlayCtrl gpc = BuildGamePlay();
        GameObject wrap = Engine.NewPrefab("Enemy001_wrap");
        wrap.AddComponent<EnemyWrapBase>();
        GameObject body = Child(wrap, "Enemy001");
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<NoMovement>();
        body.AddComponent<Enemy>().Money = 0;

        gpc.MissionMode = gpc.GamePlay.AddComponent<MissionModeCtrl>();
        gpc.MissionWaves = Child(gpc.GamePlay, "MissionWaves").AddComponent<MissionWaveList>();
        GameObject mission = Child(gpc.MissionWaves.gameObject, "missions_1");
        mission.AddComponent<MissionConfig>().GunSlot0 = string.Empty;
        for (int i = 0; i < waveCount; i++)
        {
            GameObject wave = Child(mission, "Wave" + i);
            wave.SetActive(false);
            WaveStep step = Child(wave, "Step").AddComponent<WaveStep>();
            GameObject spawnerGo = Child(wave, "Spawner");
            EnemySpawnerStyle02 spawner = spawnerGo.AddComponent<EnemySpawnerStyle02>();
            spawner.Template = wrap;
            spawner.TotalAmount = 2;
            spawner.SpwarnDuration = 0.05f;
            spawner.PlayRuntimeParent = gpc.EnemyParent.transform;
            step.Spawner = spawnerGo;
            wave.AddComponent<WaveCtrl>().Steps = new[] { step };
        }

        UICanvas canvas = new GameObject("UICanvas").AddComponent<UICanvas>();
        GameObject panel = Child(canvas.gameObject, "PanelMissionComplete");
        panel.SetActive(false);
        canvas.PanelMissionComplete = panel.AddComponent<UIPanelMissionComplete>();
        Engine.Fill(panel);
        GameObject gamePlayPanel = Child(canvas.gameObject, "PanelGamePlay");
        gamePlayPanel.SetActive(false);
        canvas.PanelGamePlay = gamePlayPanel.AddComponent<UIPanelGamePlay>();
        GameObject tip = Child(canvas.gameObject, "TipLevelStart");
        tip.SetActive(false);
        canvas.TipLevelStart = tip.AddComponent<UITipLevelStart>();

        MissionModeCtrl.ToGoMissionNumber = 1;
        return gpc;
    }

    static Enemy[] LiveEnemies(GamePlayCtrl gpc)
    {
        return gpc.EnemyParent.GetComponentsInChildren<Enemy>().Where(e => !e.HasDead()).ToArray();
    }

    [Fact]
    public void SingletonIsTheSceneObjectOrMadeOnFirstUse()
    {
        UICanvas inScene = new GameObject("Canvas").AddComponent<UICanvas>();
        Assert.Same(inScene, UICanvas.Instance);

        GameMainCtrl made = GameMainCtrl.Instance;
        Assert.Equal("GameMainCtrl", made.name);
        Assert.Same(made, GameMainCtrl.Instance);
    }

    [Fact]
    public void SingletonStaysNullOnceDestroyed()
    {
        Object.DestroyImmediate(ProbeSingleton.Instance.gameObject);
        Assert.True(ProbeSingleton.Instance == null);
    }

    [Fact]
    public void RecycledBulletIsFetchedAgainWithItsStateReset()
    {
        GamePlayCtrl gpc = BuildGamePlay();
        gpc.PlayObjMgr = Child(gpc.GamePlay, "PlayObjMgr").AddComponent<GamePlayObjMgr>();
        GameObject pools = Child(gpc.PlayObjMgr.gameObject, GamePlayObjMgr.BULLETS_POOLS_DIR);
        GamePlayObjPool pool = Child(pools, "TestBulletPool").AddComponent<GamePlayObjPool>();
        pool.Template = Engine.NewPrefab("TestBullet");
        pool.Template.AddComponent<CircleCollider2D>();
        pool.Template.AddComponent<Bullet>().HPMax = 2;

        Bullet bullet = gpc.PlayObjMgr.GetBulletByName("TestBullet", gpc.BulletRuntimeParent);
        int firstIdx = bullet.Idx;
        bullet.OnBeHit(null, 2);
        Assert.True(bullet.HasDead());
        Assert.False(bullet.gameObject.activeSelf);
        Assert.Same(pool.transform, bullet.transform.parent);

        Bullet again = gpc.PlayObjMgr.GetBulletByName("TestBullet", gpc.BulletRuntimeParent);
        Assert.Same(bullet, again);
        Assert.True(again.gameObject.activeSelf);
        Assert.Same(gpc.BulletRuntimeParent, again.transform.parent);
        Assert.False(again.HasDead());
        Assert.True(again.GetComponent<CircleCollider2D>().enabled);
        Assert.NotEqual(firstIdx, again.Idx);
    }

    [Fact]
    public void WaveSpawnsFromItsPoolAndEndsWhenTheEnemiesAreDead()
    {
        GamePlayCtrl gpc = BuildMission(1);
        gpc.MissionMode.StartMission();
        Engine.Run(1f);

        Enemy[] enemies = LiveEnemies(gpc);
        Assert.Equal(2, enemies.Length);
        Transform spawner = gpc.MissionMode.CurrMission.Waves[0].Steps[0].Spawner.transform;
        Assert.All(enemies, e => Assert.Same(spawner, e.GetWrap().GetComponent<PoolItemTag>().ToRecycleParent));
        Assert.All(enemies, e => Assert.Equal("Enemy001_wrap", e.GetWrap().name));

        enemies[0].OnDead(null);
        Engine.Run(1f);
        Assert.True(gpc.MissionMode.CurrMission.Waves[0].IsInvoking());
        Assert.False(UICanvas.Instance.PanelMissionComplete.gameObject.activeSelf);

        enemies[1].OnDead(null);
        Engine.Run(0.5f);
        Assert.False(gpc.MissionMode.CurrMission.Waves[0].IsInvoking());
        Assert.True(UICanvas.Instance.PanelMissionComplete.gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelRunsItsWavesInTurnAndTellsTheModeController()
    {
        GamePlayCtrl gpc = BuildMission(2);
        gpc.MissionMode.StartMission();
        MissionCtrl mission = gpc.MissionMode.CurrMission;
        Assert.Equal(2, mission.Waves.Length);

        Engine.Run(1f);
        Assert.Equal(0, mission.CurrentIdx);
        Assert.Equal(2, LiveEnemies(gpc).Length);
        Assert.False(mission.Waves[1].IsInvoking());
        foreach (Enemy enemy in LiveEnemies(gpc))
        {
            enemy.OnDead(null);
        }

        Engine.Run(1f);
        Assert.Equal(1, mission.CurrentIdx);
        Assert.Equal(2, LiveEnemies(gpc).Length);
        Assert.False(UICanvas.Instance.PanelMissionComplete.gameObject.activeSelf);
        foreach (Enemy enemy in LiveEnemies(gpc))
        {
            enemy.OnDead(null);
        }

        Engine.Run(0.5f);
        Assert.True(UICanvas.Instance.PanelMissionComplete.gameObject.activeSelf);
        Assert.Equal(1, MissionModeCtrl.GetMaxCompletedLevel());
        Assert.Equal(3, MissionModeCtrl.GetMissionScore(1));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DraggingTheJoystickTurnsTheLight()
    {
        GamePlayCtrl gpc = BuildGamePlay();
        gpc.LightSector = Child(gpc.GamePlay, "LightSector").AddComponent<PlayerLightSector>();
        gpc.LightSector.ShootAtPoint = Child(gpc.LightSector.gameObject, "ShootAtPoint").transform;
        gpc.LightSector.ShootAtPoint.localPosition = new Vector3(0f, 5f, 0f);
        GameObject joyGo = new GameObject("Joystick");
        joyGo.SetActive(false);
        AdvancedFloatingJoystick joystick = joyGo.AddComponent<AdvancedFloatingJoystick>();
        joystick.background = Child(joyGo, "Background").AddComponent<RectTransform>();
        joystick.handle = Child(joyGo, "Handle").AddComponent<RectTransform>();
        joyGo.SetActive(true);

        joystick.OnPointerDown(new PointerEventData { position = new Vector2(200f, 200f) });
        joystick.OnDrag(new PointerEventData { position = new Vector2(260f, 200f) });
        joystick.OnPointerUp(new PointerEventData { position = new Vector2(260f, 200f) });
        Engine.Run(0.5f);

        Vector3 aim = gpc.LightSector.ShootAtPoint.position;
        Assert.Equal(5f, aim.x, 3);
        Assert.Equal(0f, aim.y, 3);
    }
}
