/// <summary>
/// Shop entry for the first flare-shock level: localization keys, icon, the player's FlareShockLv1
/// ability and an unlock price of 800, with no upgrade rule.
/// </summary>
public class AIFlareShockLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_flare_shock_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_flare_shock_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/FlareShock";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.FlareShockLv1;
	}

	public override int GetUnlockPrice()
	{
		return 800;
	}
}
