/// <summary>
/// A Negative card that in Endless mode adds 300 to the runtime score, advances LevelNumber by one,
/// and then makes itself unusable. It also marks HasLevelNext for the run, after which ShouldPutIn
/// returns false.
/// </summary>
public class CILevelNext : CardItem
{
	private bool _usable = true;

	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Negative;
	}

	public override string GetName()
	{
		return "ci_level_next";
	}

	public override string GetDescribe()
	{
		return "ci_level_next";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/LevelNext";
	}

	public override string GetExplanation()
	{
		return string.Empty;
	}

	public override bool IsUsable()
	{
		return this._usable;
	}

	public override bool ShouldPutIn()
	{
		return !MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.HasLevelNext;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.ScoreGotInRuntime += 300;
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber++;
			this._usable = false;
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.HasLevelNext = true;
		}
	}
}
