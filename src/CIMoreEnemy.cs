/// <summary>
/// A Negative card that in Endless mode sets the next level's enemy increase rate to 0.2, replacing
/// any earlier value. Its explanation is empty, and in other modes its effect does nothing.
/// </summary>
public class CIMoreEnemy : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Negative;
	}

	public override string GetName()
	{
		return "ci_more_enemy";
	}

	public override string GetDescribe()
	{
		return "ci_more_enemy";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/MoreEnemy";
	}

	public override string GetExplanation()
	{
		return string.Empty;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextLevelIncreaseEnemyRate = 0.2f;
		}
	}
}
