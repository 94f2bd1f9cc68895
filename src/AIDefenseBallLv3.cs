/// <summary>
/// Shop entry for the third defense-ball level: localization keys, the shared icon and the player's
/// DefenseBallLv3 ability, with no price or upgrade override.
/// </summary>
public class AIDefenseBallLv3 : AbilityItem
{
	public override string GetName()
	{
		return "ai_defense_ball_lv3";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_defense_ball_lv3";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/DefenseBall";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.DefenseBallLv3;
	}
}
