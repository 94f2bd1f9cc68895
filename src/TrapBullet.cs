/*
 * At Start, copies the player's TrapMasterLv1 FrozeTime into BForce.ResumeSec when BForce is
 * present. On death, plays "SkillTrapHit" with useClone true.
 */
using UnityEngine;

public class TrapBullet : Bullet {

	protected override void Start ()
	{
		base.Start ();
		if(BForce != null)
		{
			BForce.ResumeSec = GamePlayCtrl.Instance.Player.AbilityPacakge.TrapMasterLv1.FrozeTime;
		}
	}

	public override void OnDead ()
	{
		base.OnDead ();
		GamePlayCtrl.Instance.SoundEffectOM.PlayCommonSoundEffect("SkillTrapHit", true);
	}
}
