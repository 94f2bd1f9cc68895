/// <summary>
/// Shop entry for the first milk level: localization keys, icon, the player's MilkLv1 ability and
/// an unlock price of 500, with no upgrade rule.
/// </summary>
public class AIMilkLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_milk_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_milk_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/Milk";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MilkLv1;
	}

	public override int GetUnlockPrice()
	{
		return 500;
	}
}
