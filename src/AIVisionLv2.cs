/// <summary>
/// Shop entry for the second vision level: localization keys, the shared icon and the player's
/// VisionLv2 ability, with no price or upgrade override.
/// </summary>
public class AIVisionLv2 : AbilityItem
{
	public override string GetName()
	{
		return "ai_vision_lv2";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_vision_lv2";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/Vision";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.VisionLv2;
	}
}
