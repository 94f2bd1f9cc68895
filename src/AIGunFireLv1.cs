/// <summary>
/// Shop entry for the gun-fire ability: it gives the localization keys, icon and an unlock price of
/// 800, points at GunFireLv1, and carries its own upgrade rule, which lengthens Duration.
/// </summary>
public class AIGunFireLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_gun_fire_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_gun_fire_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/GunFire";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.GunFireLv1;
	}

	public override string GetExplanation()
	{
		// Duration is in seconds and appended with no format; at up level 3 the upgrade adds 0.6,
		// so a Duration of 2 would read "( 2.6s  )".
		return "( " + MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.GunFireLv1.Duration + "s  )";
	}

	public override string GetUpLevelKey()
	{
		return "UP_GunFire";
	}

	public override string GetUpgradeDesc()
	{
		return "up_ai_gun_fire";
	}

	public override void RunUpgradedEffect()
	{
		// Each upgrade level past the first keeps the extra gun firing 0.3 s longer after a switch.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.GunFireLv1.Duration += (base.GetUpLevel() - 1) * 0.3f;
	}

	public override int GetUnlockPrice()
	{
		return 800;
	}
}
