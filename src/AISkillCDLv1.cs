/// <summary>
/// Shop entry for the first skill-cooldown level, priced at 300, and holder of the upgrade rule for
/// both cooldown levels: its RunUpgradedEffect raises the SkillCDLv1 and SkillCDLv2 Percent
/// together.
/// </summary>
public class AISkillCDLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_skill_cd_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_skill_cd_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/SkillCD";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SkillCDLv1;
	}

	public override string GetExplanation()
	{
		// Percent is a fraction, so 0.1 shows as "( 10%  )"; at up level 3 Lv1 gains 0.02.
		return "( " + (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SkillCDLv1.Percent * 100f).ToString("0.#") + "%  )";
	}

	public override string GetUpLevelKey()
	{
		return "UP_SkillCD";
	}

	public override string GetUpgradeDesc()
	{
		return "up_ai_skill_cd";
	}

	public override void RunUpgradedEffect()
	{
		// Each upgrade level past the first cuts the cooldown by 1 more point at Lv1 and 2 at Lv2.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SkillCDLv1.Percent += (base.GetUpLevel() - 1) * 0.01f;
		// Twice the Lv1 step, so Lv2 gains 0.04 at up level 3.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SkillCDLv2.Percent += (base.GetUpLevel() - 1) * 0.02f;
	}

	public override int GetUnlockPrice()
	{
		return 300;
	}
}
