public class CIMoreChest : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_more_chest";
	}

	public override string GetDescribe()
	{
		return "ci_more_chest";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/MoreChest";
	}

	public override bool ShouldPutIn()
	{
		// The flag lasts the whole run, so a second card would change nothing.
		return !MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.MoreChest;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Doubles the chance of a chest for the rest of the run.
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.MoreChest = true;
		}
	}
}
