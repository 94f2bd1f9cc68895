/// <summary>
/// Shop entry for the second defense-ball level: localization keys, the shared icon and the
/// player's DefenseBallLv2 ability, with no price or upgrade override.
/// </summary>
public class AIDefenseBallLv2 : AbilityItem
{
	public override string GetName()
	{
		return "ai_defense_ball_lv2";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_defense_ball_lv2";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/DefenseBall";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.DefenseBallLv2;
	}
}
