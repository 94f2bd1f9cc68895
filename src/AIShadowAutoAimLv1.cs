/// <summary>
/// Shop entry for the first shadow-auto-aim level: localization keys, icon, the player's
/// ShadowAutoAimLv1 ability and an unlock price of 800, with no upgrade rule.
/// </summary>
public class AIShadowAutoAimLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_shadow_auto_aim_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_shadow_auto_aim_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/ShadowAutoAim";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.ShadowAutoAimLv1;
	}

	public override int GetUnlockPrice()
	{
		return 800;
	}
}
