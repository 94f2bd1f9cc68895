/// <summary>
/// A neutral card that, in Endless mode only, sets NextWaveUnderground in the Endless level's
/// RuntimeExtra; "ci_wave_underground" serves as both its name and its description key.
/// </summary>
public class CIWaveUnderground : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_wave_underground";
	}

	public override string GetDescribe()
	{
		return "ci_wave_underground";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/WaveUnderground";
	}

	public override void RunEffect()
	{
		// In any other mode the card does nothing.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextWaveUnderground = true;
		}
	}
}
