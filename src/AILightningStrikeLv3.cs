/// <summary>
/// Shop entry for the third lightning-strike level: localization keys, the shared icon and the
/// player's LightningStrikeLv3 ability, with no price or upgrade override.
/// </summary>
public class AILightningStrikeLv3 : AbilityItem
{
	public override string GetName()
	{
		return "ai_lightning_strike_lv3";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_lightning_strike_lv3";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/LightningStrike";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.LightningStrikeLv3;
	}
}
