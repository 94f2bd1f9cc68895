/// <summary>
/// A neutral card that, in Endless mode only, sets NextWaveRacing in the Endless level's
/// RuntimeExtra; "ci_wave_racing" serves as both its name and its description key.
/// </summary>
public class CIWaveRacing : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_wave_racing";
	}

	public override string GetDescribe()
	{
		return "ci_wave_racing";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/WaveRacing";
	}

	public override void RunEffect()
	{
		// Other modes leave the flag alone.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextWaveRacing = true;
		}
	}
}
