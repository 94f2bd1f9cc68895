/// <summary>
/// A neutral card that, in Endless mode only, sets NextWaveMothers in the Endless level's
/// RuntimeExtra; "ci_wave_mothers" serves as both its name and its description key.
/// </summary>
public class CIWaveMothers : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_wave_mothers";
	}

	public override string GetDescribe()
	{
		return "ci_wave_mothers";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/WaveMothers";
	}

	public override void RunEffect()
	{
		// In any other mode nothing happens.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextWaveMothers = true;
		}
	}
}
