/// <summary>
/// A neutral card that, in Endless mode only, sets NextWaveJumper in the Endless level's
/// RuntimeExtra; "ci_wave_jumper" serves as both its name and its description key.
/// </summary>
public class CIWaveJumper : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_wave_jumper";
	}

	public override string GetDescribe()
	{
		return "ci_wave_jumper";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/WaveJumper";
	}

	public override void RunEffect()
	{
		// Elsewhere the card does nothing.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextWaveJumper = true;
		}
	}
}
