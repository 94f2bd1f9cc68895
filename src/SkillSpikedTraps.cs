using UnityEngine;

/// <summary>
/// For Duration seconds TheGun scatters spiked traps that hurt the monsters they catch.
/// </summary>
public class SkillSpikedTraps : Skill
{
    public float Duration = 2f;
    public Gun TheGun;

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        TheGun.OnBulletShotEvt = RotateGun;
        TheGun.Fire();
        Invoke("OnSkillEffectFinish", Duration);
    }

    // 每次射击后随机转动枪口，陷阱散落在玩家周围
    protected void RotateGun()
    {
        TheGun.transform.Rotate(new Vector3(0f, 0f, Random.Range(0f, 360f)));
    }

    public override void OnSkillEffectFinish()
    {
        TheGun.StopFire();
        TheGun.gameObject.SetActive(false);
        base.OnSkillEffectFinish();
    }
}
