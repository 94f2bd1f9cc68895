/*
 * Schedules the boss's tentacles for a limited time. StartTentacle brings several out at once.
 * Each OnHidden callback brings that tentacle back after a random delay and also adds one more
 * tentacle from the array. The hide count decides which extra tentacle joins, so the Tentacles
 * array must be long enough for the style. Pending come-outs are dropped once the duration ends or
 * StopAll runs.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TentacleCtrl : MonoBehaviour
{
    public enum EActState
    {
        Idle,
        Running
    }
    public enum EStyle
    {
        First,
        WithClaw
    }
    public BossChaos TheBoss;
    public ChaosTentacle[] Tentacles;
    public EActState ActState;
    public EStyle Style;

    protected float _endDuration;
    protected int _onHitCnt;
    protected float _lastStartAt;
    protected int _startIdx;
    protected float _startAt = -1;

    public float ComeOutInterval = 7;
    public int MaxComeOut = 10;
    public void Awake()
    {
        if (TheBoss == null)
        {
            TheBoss = GetComponent<BossChaos>();
        }
        for (int i = 0; i < Tentacles.Length; ++i)
        {
            Tentacles[i].OnHidden = OnTentacleHidden;
        }
    }
    public void StartTentacle(EStyle style, float duration)
    {
        Style = style;
        _endDuration = duration;
        _startAt = Time.time;
        ActState = EActState.Running;
        _onHitCnt = 0;
        _startIdx = 0;
        _lastStartAt = Time.time;
        // The First style starts with three tentacles and WithClaw with two, each taking a slot
        // from FindNotUsingSlot.
        var slot = TheBoss.FindNotUsingSlot();
        Tentacles[0].ActComeOut(slot);
        if (Style == EStyle.First)
        {
            slot = TheBoss.FindNotUsingSlot();
            Tentacles[1].ActComeOut(slot);
            slot = TheBoss.FindNotUsingSlot();
            Tentacles[2].ActComeOut(slot);
        }
        else if(Style == EStyle.WithClaw)
        {
            slot = TheBoss.FindNotUsingSlot();
            Tentacles[1].ActComeOut(slot);
        }
    }
    public void StopAll()
    {
        ActState = EActState.Idle;
        for (int i = 0; i < Tentacles.Length; ++i)
        {
            Tentacles[i].ActKnockBack();
        }
    }
    public void OnTentacleHidden(ChaosTentacle ct)
    {
        if (ActState == EActState.Running)
        {
            ++_onHitCnt;
            StartCoroutine(ComeOutAfterHidden(ct, Random.Range(ct.HiddenDurationMin, ct.HiddenDurationMax)));

            if (Style == EStyle.First)
            {
                // Hides 1 to 7 add Tentacles[3] through Tentacles[9], so up to ten tentacles take
                // part. Each extra one waits one second longer than the re-entry range; if the
                // hidden one uses 1 to 4 seconds, the extra waits 2 to 5.
                if(_onHitCnt < 8)
                {
                    StartCoroutine(ComeOutAfterHidden(Tentacles[_onHitCnt + 2], Random.Range(ct.HiddenDurationMin + 1, ct.HiddenDurationMax + 1)));
                }
            }
            else if (Style == EStyle.WithClaw)
            {
                // Hides 1 to 3 add Tentacles[2], [3] and [4].
                if(_onHitCnt < 4)
                {
                    StartCoroutine(ComeOutAfterHidden(Tentacles[_onHitCnt + 1], Random.Range(ct.HiddenDurationMin + 1, ct.HiddenDurationMax + 1)));
                }
            }
        }
    }
    IEnumerator ComeOutAfterHidden(ChaosTentacle ct, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        // The state is checked again after the wait, so a timed-out or stopped controller brings
        // nothing out.
        if(ActState == EActState.Running)
        {
            var slot = TheBoss.FindNotUsingSlot();
            ct.ActComeOut(slot);
        }
    }
    protected void Update()
    {
        if (ActState == EActState.Running)
        {
            if (_startAt + _endDuration <= Time.time)
            {
                // This only stops new come-outs; tentacles that are already out carry on.
                ActState = EActState.Idle;
            }
        }
    }
}
