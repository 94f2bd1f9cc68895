/// <summary>
/// Endless-mode card that turns on the run's PowerUp flag in the extra data. It has no reroll or
/// explanation text, and choosing it again only sets the same flag.
/// </summary>
public class CIPowerUpTemp : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		return "ci_power_up_temp";
	}

	public override string GetDescribe()
	{
		return "ci_power_up_temp";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/PowerUpTemp";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Bullets hit 50% harder until this level ends.
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.PowerUp = true;
		}
	}
}
