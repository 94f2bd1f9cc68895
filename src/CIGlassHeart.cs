/// <summary>
/// A Neutral card that, in Endless mode only, sets the endless mode's EXScoreRate to 50, replacing
/// any earlier value rather than adding to it, and raises the GlassHeart runtime flag.
/// </summary>
public class CIGlassHeart : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_glass_heart";
	}

	public override string GetDescribe()
	{
		return "ci_glass_heart";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/GlassHeart";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.EXScoreRate = 50;
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.GlassHeart = true;
		}
	}
}
