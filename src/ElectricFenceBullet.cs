/*
 * A fence bullet. StartFence turns the collider on, plays "StartFence" and calls OnDead after the
 * electric fence skill's duration. StopMask hides MaskGO.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class ElectricFenceBullet : Bullet
{
    public GameObject MaskGO;
    public float GetDuration()
    {
		return GamePlayCtrl.Instance.Player.SkillPackage.ElectricFence.GetDuration();
    }
    public void StopMask()
    {
        MaskGO.SetActive(false);
    }

    public void StartFence()
    {
        ResumeCollider();
        SAnimator.PlayAnimByName("StartFence");
        Invoke("OnDead", GetDuration());
    }
}
