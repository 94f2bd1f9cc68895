/// <summary>
/// Endless-mode reward card that adds a rolled amount to the run's runtime score; Reroll picks the
/// amount, GetExplanation shows it with a plus sign, and RunEffect applies it.
/// </summary>
public class CIAddScore : CardItem
{
	/// <summary>
	/// Stays 100 until Reroll runs; RunEffect adds whatever is held at that moment.
	/// </summary>
	private int _score = 100;

	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		return "ci_add_score";
	}

	public override string GetDescribe()
	{
		return "ci_add_score";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/AddScore";
	}

	public override string GetExplanation()
	{
		return "+" + this._score;
	}

	public override void Reroll()
	{
		// 100, 200 or 300.
		this._score = (RandomUtil.RandomIdx(3) + 1) * 100;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.ScoreGotInRuntime += this._score;
		}
	}
}
