/// <summary>
/// Shop entry for the first center-light level: localization keys, icon, the player's
/// CenterLightLv1 ability and an unlock price of 300, with no upgrade rule.
/// </summary>
public class AICenterLightLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_center_light_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_center_light_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/CenterLight";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CenterLightLv1;
	}

	public override int GetUnlockPrice()
	{
		return 300;
	}
}
