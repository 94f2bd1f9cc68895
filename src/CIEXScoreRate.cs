/// <summary>
/// Endless-mode card that adds a rolled percentage to the endless mode's EXScoreRate; Reroll picks
/// the amount, GetExplanation shows it, and RunEffect applies it.
/// </summary>
public class CIEXScoreRate : CardItem
{
	/// <summary>
	/// Stays 10 until Reroll runs; the value is in whole percent points, not a fraction.
	/// </summary>
	private int _rate = 10;

	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		return "ci_ex_score_rate";
	}

	public override string GetDescribe()
	{
		return "ci_ex_score_rate";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/EXScoreRate";
	}

	public override string GetExplanation()
	{
		// Shows, for example, "+20%" after Reroll picks 20.
		return "+" + this._rate + "%";
	}

	public override void Reroll()
	{
		// 10, 20 or 30 percent.
		this._rate = (RandomUtil.RandomIdx(3) + 1) * 10;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Adds to the rate, which is cleared when the next level ends.
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.EXScoreRate += this._rate;
		}
	}
}
