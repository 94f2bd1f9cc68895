using UnityEngine;

/// <summary>
/// TheGun sits on TheRotater and sprays around the player for Duration seconds.
/// </summary>
public class SkillRotateMachineGun : Skill
{
    public float Duration = 5f;
    public Gun TheGun;
    public Rotater TheRotater;

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        TheRotater.StartRotate();
        TheGun.Fire();
        Invoke("OnSkillEffectFinish", Duration);
    }

    public override void OnSkillEffectFinish()
    {
        TheGun.StopFire();
        TheRotater.StopRotate();
        TheGun.gameObject.SetActive(false);
        base.OnSkillEffectFinish();
    }
}
