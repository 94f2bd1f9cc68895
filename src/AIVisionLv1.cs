/// <summary>
/// Shop entry for the first vision level: localization keys, icon, the player's VisionLv1 ability
/// and an unlock price of 0, with no upgrade rule.
/// </summary>
public class AIVisionLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_vision_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_vision_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/Vision";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.VisionLv1;
	}

	public override int GetUnlockPrice()
	{
		return 0;
	}
}
