/// <summary>
/// Shop entry for the first coin-bonus level, priced at 300, and holder of the upgrade rule for
/// both money levels: its RunUpgradedEffect raises the MoneyLv1 and MoneyLv2 Addition together.
/// </summary>
public class AIMoneyLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_money_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_money_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/Money";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MoneyLv1;
	}

	public override string GetExplanation()
	{
		// Addition is a fraction, so 0.15 shows as "( 15%  )"; at up level 3 Lv1 gains 0.06.
		return "( " + (MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MoneyLv1.Addition * 100f).ToString("0.#") + "%  )";
	}

	public override string GetUpLevelKey()
	{
		return "UP_Money";
	}

	public override string GetUpgradeDesc()
	{
		return "up_ai_money";
	}

	public override void RunUpgradedEffect()
	{
		// Each upgrade level past the first adds 3 points of coin bonus at Lv1 and 6 at Lv2.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MoneyLv1.Addition += (base.GetUpLevel() - 1) * 0.03f;
		// Twice the Lv1 step, so Lv2 gains 0.12 at up level 3.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MoneyLv2.Addition += (base.GetUpLevel() - 1) * 0.06f;
	}

	public override int GetUnlockPrice()
	{
		return 300;
	}
}
