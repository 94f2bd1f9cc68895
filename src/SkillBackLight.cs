using UnityEngine;

/// <summary>
/// Turns on the light behind the player for Duration seconds; with the back light damage ability
/// in use, TheGun also fires into the back light.
/// </summary>
public class SkillBackLight : Skill
{
    public float Duration = 5f;
    public Gun TheGun;

    public override void RunSkillEffect()
    {
        GamePlayCtrl.Instance.LightSector.TheBackLight.gameObject.SetActive(true);
        GamePlayCtrl.Instance.NeedUpdateLight();
        if (GamePlayCtrl.Instance.Player.AbilityPacakge.GetUsingBackLightDamage() != null)
        {
            TheGun.gameObject.SetActive(true);
            TheGun.ShootTarget = GamePlayCtrl.Instance.LightSector.BackShootAtPoint;
            TheGun.Fire();
        }
        Invoke("OnSkillEffectFinish", Duration);
    }

    public override void OnSkillEffectFinish()
    {
        TheGun.StopFire();
        TheGun.gameObject.SetActive(false);
        GamePlayCtrl.Instance.LightSector.TheBackLight.gameObject.SetActive(false);
        base.OnSkillEffectFinish();
    }
}
