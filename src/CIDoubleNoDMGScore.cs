/// <summary>
/// Endless-mode card with no explanation text or reroll; choosing it sets the next no-damage
/// multiplier to 2. Because it sets rather than adds, two picks in a row still give 2.
/// </summary>
public class CIDoubleNoDMGScore : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		return "ci_double_no_dmg_score";
	}

	public override string GetDescribe()
	{
		return "ci_double_no_dmg_score";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/DoubleNoDMGScore";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Doubles the no-damage combo score of the next level.
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NextNoDMGMulti = 2;
		}
	}
}
