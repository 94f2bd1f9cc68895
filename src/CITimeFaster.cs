/// <summary>
/// A Negative card that in Endless mode sets the TimeFaster runtime flag; the level-complete panel
/// reads it on disable and sets the time scale to 1.4 instead of 1.
/// </summary>
public class CITimeFaster : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Negative;
	}

	public override string GetName()
	{
		return "ci_time_faster";
	}

	public override string GetDescribe()
	{
		return "ci_time_faster";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/TimeFaster";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.TimeFaster = true;
		}
	}
}
