/// <summary>
/// Shop entry for the first critical level, and holder of the upgrade rule for all three critical
/// levels: its RunUpgradedEffect raises CriticalLv1, CriticalLv2 and CriticalLv3 at once, so the
/// Lv2 and Lv3 entries define none.
/// </summary>
public class AICriticalLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_critical_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_critical_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/Critical";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv1;
	}

	public override string GetExplanation()
	{
		// CriticalPercent is already in points and is appended with no format, unlike the
		// fraction-based entries.
		return "( " + MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv1.CriticalPercent + "%  )";
	}

	public override string GetUpLevelKey()
	{
		return "UP_Critical";
	}

	public override string GetUpgradeDesc()
	{
		return "up_ai_critical";
	}

	public override void RunUpgradedEffect()
	{
		// Each upgrade level past the first adds 1, 2 and 3 points to the critical chance of Lv1, Lv2
		// and Lv3.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv1.CriticalPercent += base.GetUpLevel() - 1;
		// At up level 3 this adds 4 to Lv2 and 6 to Lv3, after 2 to Lv1.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv2.CriticalPercent += (base.GetUpLevel() - 1) * 2;
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv3.CriticalPercent += (base.GetUpLevel() - 1) * 3;
	}

	public override int GetUnlockPrice()
	{
		return 0;
	}
}
