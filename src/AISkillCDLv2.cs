/// <summary>
/// Shop entry for the second skill-cooldown level, pointing at SkillCDLv2; its value rises only
/// through AISkillCDLv1's upgrade.
/// </summary>
public class AISkillCDLv2 : AbilityItem
{
	public override string GetName()
	{
		return "ai_skill_cd_lv2";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_skill_cd_lv2";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/SkillCD";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SkillCDLv2;
	}

	public override string GetExplanation()
	{
		// Lv2's Percent times 100, with at most one decimal.
		return "( " + (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SkillCDLv2.Percent * 100f).ToString("0.#") + "%  )";
	}
}
