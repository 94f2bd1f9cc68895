/// <summary>
/// Shop entry for the first auto-protect level: it gives the localization keys, icon and an unlock
/// price of 500, and points at the player's AutoProtectLv1 ability. Its RunUpgradedEffect also
/// raises the Lv2 chance, so AIAutoProtectLv2 defines no upgrade rule of its own.
/// </summary>
public class AIAutoProtectLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_auto_protect_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_auto_protect_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/AutoProtect";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.AutoProtectLv1;
	}

	public override string GetExplanation()
	{
		// Percent is a fraction, so 0.125 shows as "( 12.5%  )"; the "0.#" format keeps at most
		// one decimal.
		return "( " + (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.AutoProtectLv1.Percent * 100f).ToString("0.#") + "%  )";
	}

	public override string GetUpLevelKey()
	{
		return "UP_AutoProtect";
	}

	public override string GetUpgradeDesc()
	{
		return "up_ai_auto_protect";
	}

	public override void RunUpgradedEffect()
	{
		// Each upgrade level past the first adds 1 point of block chance at Lv1 and 2 at Lv2.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.AutoProtectLv1.Percent += (base.GetUpLevel() - 1) * 0.01f;
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.AutoProtectLv2.Percent += (base.GetUpLevel() - 1) * 0.02f;
	}

	public override int GetUnlockPrice()
	{
		return 500;
	}
}
