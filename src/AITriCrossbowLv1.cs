/// <summary>
/// Shop entry for the first tri-crossbow level: localization keys, icon, the player's
/// TriCrossbowLv1 ability and an unlock price of 800, with no upgrade rule.
/// </summary>
public class AITriCrossbowLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_tri_crossbow_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_tri_crossbow_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/TriCrossbow";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.TriCrossbowLv1;
	}

	public override int GetUnlockPrice()
	{
		return 800;
	}
}
