/// <summary>
/// Shop entry for the second auto-protect level, pointing at AutoProtectLv2; its chance rises only
/// through AIAutoProtectLv1's upgrade.
/// </summary>
public class AIAutoProtectLv2 : AbilityItem
{
	public override string GetName()
	{
		return "ai_auto_protect_lv2";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_auto_protect_lv2";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/AutoProtect";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.AutoProtectLv2;
	}

	public override string GetExplanation()
	{
		// Lv2's Percent times 100, with at most one decimal.
		return "( " + (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.AutoProtectLv2.Percent * 100f).ToString("0.#") + "%  )";
	}
}
