/// <summary>
/// Presents the second-level wave-restore ability with fixed text keys and the shared icon, reading
/// the ability and its rate live from the player's package; the Lv1 item's upgrade effect also
/// raises this rate.
/// </summary>
public class AIWaveRestoreLv2 : AbilityItem
{
	public override string GetName()
	{
		return "ai_wave_restore_lv2";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_wave_restore_lv2";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/WaveRestore";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.WaveRestoreLv2;
	}

	public override string GetExplanation()
	{
		return "( " + MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.WaveRestoreLv2.RestoreRate + "%  )";
	}

	public AIWaveRestoreLv2()
	{
	}
}
