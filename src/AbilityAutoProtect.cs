/*
 * Supplies an auto-protect ability's block chance through the overridable GetPercent and shows or
 * hides its shield animation object. Using the Lv2 variant also discards the Lv1 instance held in
 * the player's ability package.
 */
using UnityEngine;
using DG.Tweening;

public class AbilityAutoProtectLv1 : Ability {

	public Simple2DAnimator Anim;
    public float Percent = 0.06f;
    public virtual float GetPercent(){
        return Percent;
    }

	public void HideShieldAnim(){
		Anim.gameObject.SetActive(false);
	}
	public void ShowShieldAnim(){
		Anim.gameObject.SetActive(true);
		Anim.PlayAnimByName("Protect");
	}
}

public class AbilityAutoProtectLv2 : AbilityAutoProtectLv1 {
    public override void UseAbility() {
        base.UseAbility();
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.AutoProtectLv1.DiscardAbility();
    }
}
