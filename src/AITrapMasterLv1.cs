/// <summary>
/// Shop entry for the trap-master ability: it gives the localization keys, icon and an unlock price
/// of 500, points at TrapMasterLv1, and carries its own upgrade rule, which lengthens FrozeTime.
/// </summary>
public class AITrapMasterLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_trap_master_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_trap_master_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/TrapMaster";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.TrapMasterLv1;
	}

	public override string GetExplanation()
	{
		// FrozeTime is in seconds and appended with no format; at up level 3 the upgrade adds 1,
		// so 2 would read "( 3s  )".
		return "( " + MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.TrapMasterLv1.FrozeTime + "s  )";
	}

	public override string GetUpLevelKey()
	{
		return "UP_TrapMaster";
	}

	public override string GetUpgradeDesc()
	{
		return "up_ai_trap_master";
	}

	public override void RunUpgradedEffect()
	{
		// Each upgrade level past the first freezes half a second longer.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.TrapMasterLv1.FrozeTime += (base.GetUpLevel() - 1) * 0.5f;
	}

	public override int GetUnlockPrice()
	{
		return 500;
	}
}
