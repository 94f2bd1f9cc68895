/*
 * Base skill that moves through Idle, then Running, then CD, then Idle. UseSkill lets the skill
 * start only when it is not forbidden, its cooldown time has passed and it is Idle. Subclasses do
 * their work in RunSkillEffect. In this class, only OnSkillEffectFinish moves the skill out of
 * Running.
 */
using UnityEngine;

public class Skill : MonoBehaviour
{
    public enum EState
    {
       Idle,
       Running,
       CD
    }

    public bool CanForbidden = true;
    public float CDTimeSec = 5f;
    public EState State = EState.Idle;
    /// <summary>
    /// The time when the cooldown ends. It starts at 0, so the first use is never blocked by time.
    /// </summary>
    private float _nextCDOKTime = 0f;
    public float GetNextCDOKTime()
    {
        return _nextCDOKTime;
    }
    public void UseSkill()
    {
        if(CanForbidden)
        {
            // The forbidden check comes before the cooldown checks. Skills with CanForbidden false
            // skip it.
            if(GamePlayCtrl.Instance.Player.IsSkillForbidden)
            {
                Debug.LogWarning("skill forbidden!");
                return;
            }
        }

         
		if(_nextCDOKTime > Time.time)
        {
			Debug.LogWarning("CD is not ok, still has to wait:" + (_nextCDOKTime - Time.time) + " Sec");
            return;
        }
		if(State == EState.Running)
        {
            Debug.LogWarning("Skill is Still running");
            return;
        }
		if(State == EState.CD)
        {
            Debug.LogWarning("Skill is Still cd");
            return;
        }

        State = EState.Running;
        RunSkillEffect();
    }

    public virtual void RunSkillEffect()
    {
    }

    public virtual void OnSkillEffectFinish()
    {
        State = EState.CD;
        float cdReal = CDTimeSec;
		float reducePercent = GamePlayCtrl.Instance.Player.GetSkillCDReducePercent();
		if(reducePercent > 0)
		{
			// The cooldown is cut by the player's percent. A 5 s cooldown with 0.2 becomes 5 − 1 =
			// 4 s.
			cdReal = cdReal - cdReal * reducePercent;
		}
        _nextCDOKTime = Time.time + cdReal;
        // State goes back to Idle by Invoke. CancelInvoke on this component would leave it stuck
        // in CD.
        Invoke("ResumeIdle", cdReal);
    }


    protected virtual void ResumeIdle()
    {
        State = EState.Idle;
    }

    /// <summary>
    /// Based on time only, so it can disagree with State for a moment around when ResumeIdle runs.
    /// </summary>
    public virtual bool IsCD()
    {
        return _nextCDOKTime > Time.time;
    }

}
