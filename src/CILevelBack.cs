public class CILevelBack : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		return "ci_level_back";
	}

	public override string GetDescribe()
	{
		return "ci_level_back";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/LevelBack";
	}

	public override bool ShouldPutIn()
	{
		// Offered only while no level-back card has been applied this run.
		return !MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.HasLevelBack;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// The next level number is the one just cleared, so that level is played again.
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber--;
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.HasLevelBack = true;
		}
	}
}
