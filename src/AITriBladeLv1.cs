/// <summary>
/// Shop entry for the first tri-blade level: localization keys, icon, the player's TriBladeLv1
/// ability and an unlock price of 500, with no upgrade rule.
/// </summary>
public class AITriBladeLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_tri_blade_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_tri_blade_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/TriBlade";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.TriBladeLv1;
	}

	public override int GetUnlockPrice()
	{
		return 500;
	}
}
