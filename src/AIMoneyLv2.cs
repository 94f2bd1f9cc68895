/// <summary>
/// Shop entry for the second coin-bonus level, pointing at MoneyLv2; its bonus rises only through
/// AIMoneyLv1's upgrade.
/// </summary>
public class AIMoneyLv2 : AbilityItem
{
	public override string GetName()
	{
		return "ai_money_lv2";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_money_lv2";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/Money";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MoneyLv2;
	}

	public override string GetExplanation()
	{
		// Lv2's Addition times 100, with at most one decimal.
		return "( " + (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MoneyLv2.Addition * 100f).ToString("0.#") + "%  )";
	}
}
