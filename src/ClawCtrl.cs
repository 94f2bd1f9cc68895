/*
 * Schedules the boss's claws for a limited time. StartClaw brings the first claw out, and each
 * OnHidden callback from a claw brings that claw back after a random delay. In the First style the
 * second claw joins after two hides; in WithTentacle it stays hidden. Once the duration runs out
 * or StopAll is called, pending come-outs are dropped.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ClawCtrl : MonoBehaviour
{
    public enum EActState
    {
        Idle,
        Running
    }
    public enum EStyle
    {
        First,
        WithTentacle
    }
    public BossChaos TheBoss;
    public ChaosClaw[] Claws;
    public EActState ActState;
    public EStyle Style;

    protected float _endDuration;
    protected int _clawOnHitCnt;
    protected float _startAt = -1;

    public void Awake()
    {
        if(TheBoss == null)
        {
            TheBoss = GetComponent<BossChaos>();
        }
        for (int i = 0; i < Claws.Length; ++i)
        {
            // Claw hides reach this controller only through this callback, which is set once in
            // Awake.
            Claws[i].OnHidden = OnClawHidden;
        }
    }
    public void StartClaw(EStyle style, float duration)
    {
        Style = style;
        _endDuration = duration;
        _startAt = Time.time;
        ActState = EActState.Running;
        _clawOnHitCnt = 0;
        // Claws[0] is brought out only if it is hidden, so calling StartClaw again does not move a
        // claw that is already out.
        if(Claws[0].ActState == ChaosClaw.EActState.Hidden)
        {
            var slot = TheBoss.FindNotUsingSlot();
            Claws[0].ActComeOut(slot);
        }
    }
    public void StopAll()
    {
        ActState = EActState.Idle;
        for (int i = 0; i < Claws.Length; ++i)
        {
            Claws[i].ActKnockBack();
        }
    }
    public void OnClawHidden(ChaosClaw cc)
    {
        if(ActState == EActState.Running)
        {
            ++_clawOnHitCnt;
            // In the WithTentacle style, Claws[1] is counted but never brought back.
            if(Style == EStyle.WithTentacle && cc == Claws[1])
            {
                return;
            }
            StartCoroutine(ComeOutAfterHidden(cc, Random.Range(cc.HiddenDurationMin, cc.HiddenDurationMax)));
            if(Style == EStyle.First)
            {
                if(_clawOnHitCnt == 2)
                {
                    // In the First style, the second hide by either claw schedules Claws[1] after
                    // a fixed 5 seconds.
                    StartCoroutine(ComeOutAfterHidden(Claws[1], 5));
                }
            }
            else if(Style == EStyle.WithTentacle)
            {
            }
        }
    }
    IEnumerator ComeOutAfterHidden(ChaosClaw cc, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // The state is checked again after the wait, so a claw that was scheduled before the
        // duration ended or StopAll ran stays hidden.
        if (ActState == EActState.Running)
        {
            var slot = TheBoss.FindNotUsingSlot();
            cc.ActComeOut(slot);
        }
    }
    protected void Update()
    {
        if(ActState == EActState.Running)
        {
            if(_startAt + _endDuration <= Time.time)
            {
                // This only stops new come-outs; claws that are already out finish their cycle.
                ActState = EActState.Idle;
            }
        }
    }
}
