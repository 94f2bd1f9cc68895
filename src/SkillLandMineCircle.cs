using UnityEngine;

/// <summary>
/// Lays MineCnt mines in a ring around the player at once: TheGun turns 360/MineCnt degrees before
/// each shot. Each use is counted in the statistics.
/// </summary>
public class SkillLandMineCircle : Skill
{
    public Gun TheGun;
    public int MineCnt = 8;

    public override void RunSkillEffect()
    {
        TheGun.gameObject.SetActive(true);
        for (int i = 0; i < MineCnt; i++)
        {
            TheGun.transform.Rotate(new Vector3(0f, 0f, 360f / MineCnt));
            TheGun.ShootBullet();
        }
        GamePlayCtrl.Instance.RuntimeStat.AddToCache(GameStatistic.EItem.SkillLandmineCircleUseCnt, 1);
        Invoke("OnSkillEffectFinish", 0.2f);
    }

    public override void OnSkillEffectFinish()
    {
        TheGun.gameObject.SetActive(false);
        base.OnSkillEffectFinish();
    }
}
