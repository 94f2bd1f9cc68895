/// <summary>
/// Neutral endless-mode card that makes the next level spawn fewer enemies by setting a reduce rate
/// of 0.2 in the run's extra data.
/// </summary>
public class CILessEnemy : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		// Neutral rather than Positive.
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_less_enemy";
	}

	public override string GetDescribe()
	{
		return "ci_less_enemy";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/LessEnemy";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Sets rather than adds, like the more-enemy card.
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextLevelReduceEnemyRate = 0.2f;
		}
	}
}
