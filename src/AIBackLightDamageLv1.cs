/// <summary>
/// Shop entry for the first back-light-damage level: localization keys, icon, the player's
/// BackLightDamageLv1 ability and an unlock price of 800, with no upgrade rule.
/// </summary>
public class AIBackLightDamageLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_back_light_damage_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_back_light_damage_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/BackLightDamage";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.BackLightDamageLv1;
	}

	public override int GetUnlockPrice()
	{
		return 800;
	}
}
