/// <summary>
/// Shop entry for the second critical level, pointing at CriticalLv2; its chance rises only through
/// AICriticalLv1's upgrade.
/// </summary>
public class AICriticalLv2 : AbilityItem
{
	public override string GetName()
	{
		return "ai_critical_lv2";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_critical_lv2";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/Critical";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv2;
	}

	public override string GetExplanation()
	{
		// Shows the raw CriticalPercent followed by a percent sign.
		return "( " + MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.CriticalLv2.CriticalPercent + "%  )";
	}
}
