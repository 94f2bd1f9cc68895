/// <summary>
/// Shop entry for the third max-HP level: localization keys, the shared icon and the player's
/// MaxHPLv3 ability, with no price or upgrade override.
/// </summary>
public class AIMaxHPLv3 : AbilityItem
{
	public override string GetName()
	{
		return "ai_max_hp_lv3";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_max_hp_lv3";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/MaxHP";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MaxHPLv3;
	}
}
