/// <summary>
/// Presents the first-level wave-restore ability as an item. Its text keys and icon are fixed,
/// while the ability and its restore rate are read from the player's ability package each time they
/// are asked for, so the shown percentage follows the current rate. Unlocking costs 0.
/// </summary>
public class AIWaveRestoreLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_wave_restore_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_wave_restore_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/WaveRestore";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.WaveRestoreLv1;
	}

	public override string GetExplanation()
	{
		return "( " + MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.WaveRestoreLv1.RestoreRate + "%  )";
	}

	public override string GetUpLevelKey()
	{
		return "UP_WaveRestore";
	}

	public override string GetUpgradeDesc()
	{
		return "up_ai_wave_restore";
	}

	public override void RunUpgradedEffect()
	{
		// Each upgrade adds (level − 1) to this rate and twice that to the Lv2 rate. At upgrade
		// level 3, for example, Lv1 gains 2 and Lv2 gains 4, and these gains add up over repeated
		// calls.
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.WaveRestoreLv1.RestoreRate += base.GetUpLevel() - 1;
		MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.WaveRestoreLv2.RestoreRate += (base.GetUpLevel() - 1) * 2;
	}

	public override int GetUnlockPrice()
	{
		return 0;
	}

	public AIWaveRestoreLv1()
	{
	}
}
