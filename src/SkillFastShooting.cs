/*
 * This skill stays Running for Duration seconds and then starts its cooldown. It does nothing else
 * itself. Other code, such as DrillBullet, reads its Running state and AdditionPercent.
 */
using UnityEngine;

public class SkillFastShooting : Skill
{
    public float Duration = 3f;
    public float AdditionPercent = 0.2f;

    public void Awake()
    {
        
    }

    public float GetRuntimeAdditionPercent()
    {
        return AdditionPercent;
    }

    public float GetRuntimeDuration()
    {
        return Duration;
    }

    public override void RunSkillEffect()
    {
        Debug.Log("Skill SkillFastShooting ");
        Invoke("OnSkillEffectFinish", GetRuntimeDuration());
    }
}
