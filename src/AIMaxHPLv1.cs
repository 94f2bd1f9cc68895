/// <summary>
/// Shop entry for the first max-HP level: localization keys, icon, the player's MaxHPLv1 ability
/// and an unlock price of 0, with no upgrade rule.
/// </summary>
public class AIMaxHPLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_max_hp_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_max_hp_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/MaxHP";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MaxHPLv1;
	}

	public override int GetUnlockPrice()
	{
		return 0;
	}
}
