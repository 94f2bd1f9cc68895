/// <summary>
/// A neutral card that, in Endless mode only, sets NextWaveWormDisaster in the Endless level's
/// RuntimeExtra; "ci_wave_worm_disaster" serves as both its name and its description key.
/// </summary>
public class CIWaveWormDisaster : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_wave_worm_disaster";
	}

	public override string GetDescribe()
	{
		return "ci_wave_worm_disaster";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/WaveWormDisaster";
	}

	public override void RunEffect()
	{
		// Other modes leave RuntimeExtra untouched.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextWaveWormDisaster = true;
		}
	}
}
