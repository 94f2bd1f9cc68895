/*
 * Runs a scripted, time-based boss fight. Start builds a ring of 18 angle slots, and ActEnter
 * schedules every phase through Invoke calls that take method names as strings; these fire at
 * fixed offsets however the fight goes. Each phase method switches ActState and hands work to the
 * claw, tentacle, protect ball, stick and spawner objects. ClawCtrl and TentacleCtrl both get
 * their positions from FindNotUsingSlot, so claws and tentacles share slot occupancy. StartStyle2
 * schedules the last phase, StartStyle3, which resets HP and swaps scene objects.
 */
using DG.Tweening;
using UnityEngine;

public class BossChaos : EnemyBoss
{
    public enum EActState
    {
        Enter,
        Style1,
        Summon1,
        Style2,
        Summon2,
        Style3
    }
    public EActState ActState = EActState.Enter;
    public Transform[] Leafs1;
    public ClawCtrl ClawC;
    public TentacleCtrl TentacleC;
    public ChaosProtectBall ProtectBall;
    public GameObject GreenSkullSpawner;
    public GameObject Summon1;
    public Style1Slot[] Slots;
    public Transform[] LeafBalls;
    public GameObject FloorStyle2;
    public GameObject ToHideFloor;
    public StickCtrl StickC;

    public GameObject[] ToHideThings;
    public GameObject[] ToShowThings;
    public MeshRenderer[] ToDisableMesh;
    public GameObject Style3Spawn;

    public float Leaf1EnterDuration = 2;
    public float FirstAttackDelay = 5;
    public float FirstClawsDuration = 40;
    public float SecondClawDuration = 9999;
    public float FirstTentacleDuration = 40;
    public float SecondTentacleDuration = 9999;
    public float Step2FinalDuration = 20;
    public float SummonDuration = 20;
    public float LeafBallEnterDuration = 3;
    public float StickSpawnDuration = 120;

    public int FinalStyleHP = 12000;

    protected override void Start()
    {
        base.Start();
        // InitSlots has to run before any claw or tentacle asks FindNotUsingSlot for a position.
        InitSlots();
        ActEnter();

        _wrap.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    public void InitSlots()
    {
        // Integer division gives 360 / 18 = 20, so the slot angles are 0, 20, ..., 340 degrees.
        int nSlot = 18;
        Slots = new Style1Slot[nSlot];
        for (int i= 0; i < nSlot; ++i)
        {
            Slots[i] = new Style1Slot();
            Slots[i].Angle = i * (360 / nSlot);
            Slots[i].IsUsing = false;
        }
    }
    /// <summary>
    /// Starts at an index from RandomUtil.RandomIdx. If that slot is taken, it scans forward to the
    /// end and then from index 0. When every slot is in use it still returns Slots[0], so two parts
    /// can end up sharing a slot.
    /// </summary>
    public Style1Slot FindNotUsingSlot()
    {
        int rndIdx = RandomUtil.RandomIdx(Slots.Length, false);
        if (Slots[rndIdx].IsUsing)
        {
            for (int i = rndIdx; i < Slots.Length; ++i)
            {
                if (!Slots[i].IsUsing)
                {
                    return Slots[i];
                }
            }
            for (int i = 0; i < Slots.Length; ++i)
            {
                if (!Slots[i].IsUsing)
                {
                    return Slots[i];
                }
            }
            return Slots[0];
        }
        else
        {
            return Slots[rndIdx];
        }
    }

    public void ActEnter()
    {
        ActState = EActState.Enter;
        for (int i = 0; i < Leafs1.Length; ++i)
        {
            // Each leaf gets a random duration between 0.5x and 1.5x Leaf1EnterDuration, which is
            // 1 to 3 seconds with the default of 2.
            Leafs1[i].DOLocalMoveY(-4.5f, Random.Range(Leaf1EnterDuration - 0.5f * Leaf1EnterDuration,
                Leaf1EnterDuration + 0.5f * Leaf1EnterDuration));
        }

        // With the defaults the timeline in seconds is: first tentacle 5, first claw 54, second
        // tentacle 78, second claw 95, defense ball 96, green skulls 97, summon 115, style 2 at
        // 135. Invoke finds each target by name, so renaming a target method stops its step
        // without any error.
        Invoke("DoFirstTentacle", FirstAttackDelay);
        Invoke("DoFirstClaw", FirstAttackDelay + FirstTentacleDuration + 8 + 1);
        float st2Start = FirstAttackDelay + FirstClawsDuration + FirstTentacleDuration;
        Invoke("DoSecondTentacle", st2Start - 6 - 1);
        Invoke("ReleaseDefenseBall", st2Start + 11);
        Invoke("DoSecondClaw", st2Start + 10);
        Invoke("ReleaseGreenSkull", st2Start + 12);
        float startSumAt = st2Start + 10 + Step2FinalDuration;
        Invoke("DoSummon1", startSumAt);
        Invoke("StartStyle2", startSumAt + SummonDuration);
    }
    public void DoFirstClaw()
    {
        ActState = EActState.Style1;
        ClawC.StartClaw(ClawCtrl.EStyle.First, FirstClawsDuration);
    }
    public void DoSecondClaw()
    {
        ClawC.StartClaw(ClawCtrl.EStyle.WithTentacle, SecondClawDuration);
    }
    public void DoFirstTentacle()
    {
        ActState = EActState.Style1;
        TentacleC.StartTentacle(TentacleCtrl.EStyle.First, FirstTentacleDuration);
    }
    public void DoSecondTentacle()
    {
        MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BossChaosStyle1Part2", true);
        TentacleC.StartTentacle(TentacleCtrl.EStyle.WithClaw, SecondClawDuration);
    }
    public void ReleaseDefenseBall()
    {
        // CheckAndShowTip queues the tip with a 1 second delay before the never-show flag is
        // written on the next line. The tip still appears this time, and later fights skip it.
        MonoSingleton<UICanvas>.Instance.CautionsCtrl.CheckAndShowTip("BossChaos_Ball", 1);
        UICautionsCtrl.SetCautionNeverShow("BossChaos_Ball");
        ProtectBall.ActEnter();
    }
    public void ReleaseGreenSkull()
    {
        GreenSkullSpawner.SetActive(true);
    }
    public void DoSummon1()
    {
        // Stopping claws and tentacles sets their controllers to Idle first, so the hides caused
        // by the knock-back do not schedule new come-outs.
        ClawC.StopAll();
        TentacleC.StopAll();
        ProtectBall.ActGoBack();
        MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BossChaosSummon1", true);
        Summon1.SetActive(true);
    }
    public void StartStyle2()
    {
        ActState = EActState.Style2;
        // The skull spawner is destroyed here, not just deactivated.
        Destroy(GreenSkullSpawner);

        for (int i = 0; i < LeafBalls.Length; ++i)
        {
            LeafBalls[i].DOLocalMoveY(-3.8f, Random.Range(LeafBallEnterDuration - 0.5f * LeafBallEnterDuration,
                LeafBallEnterDuration + 0.5f * LeafBallEnterDuration));
        }
        FloorStyle2.SetActive(true);
        ToHideFloor.SetActive(false);
        // Style 3 starts 2 + 7 + StickSpawnDuration seconds after this call, which is 129 with the
        // default of 120. That is 7 seconds after the stick spawning window closes.
        Invoke("DoStartStick", 2);
        Invoke("StartStyle3", 2 + 7 + StickSpawnDuration);
    }
    public void DoStartStick()
    {
        MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BossChaosStyle2", true);
        StickC.StartSpawn(StickSpawnDuration);
    }
    public void StartStyle3()
    {
        ActState = EActState.Style3;
        // Overwrites the boss's current HP with FinalStyleHP, so the last phase starts at 12000 by
        // default, whatever damage came before.
        _hpCurrent = FinalStyleHP;
        for (int i = 0; i < ToHideThings.Length; ++i)
        {
            ToHideThings[i].SetActive(false);
        }
        for (int i = 0; i < ToShowThings.Length; ++i)
        {
            ToShowThings[i].SetActive(true);
        }
        for (int i = 0; i < ToDisableMesh.Length; ++i)
        {
            ToDisableMesh[i].enabled = false;
        }
        for (int i = 0; i < Leafs1.Length; ++i)
        {
            // Both leaf sets slide down to local Y -9 over 2 seconds.
            Leafs1[i].DOLocalMoveY(-9, 2);
        }
        for (int i = 0; i < LeafBalls.Length; ++i)
        {
            LeafBalls[i].DOLocalMoveY(-9, 2);
        }
        MonoSingleton<GameBGMCtrl>.Instance.PlayBGMByName("BossChaosStyle3", true);
    }
    public override void OnDead(Bullet bullet)
    {
        // Style3Spawn is switched off before the base death handling runs.
        Style3Spawn.SetActive(false);
        base.OnDead(bullet);
    }

    /// <summary>
    /// Angle is in degrees around the boss. A claw sets IsUsing when it comes out in the slot and
    /// clears it when it hides.
    /// </summary>
    public class Style1Slot
    {
        public int Angle;
        public bool IsUsing;
    }
}
