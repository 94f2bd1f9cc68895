/// <summary>
/// Shop entry for the first defense-ball level: localization keys, icon, the player's
/// DefenseBallLv1 ability and an unlock price of 300, with no upgrade rule.
/// </summary>
public class AIDefenseBallLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_defense_ball_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_defense_ball_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/DefenseBall";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.DefenseBallLv1;
	}

	public override int GetUnlockPrice()
	{
		return 300;
	}
}
