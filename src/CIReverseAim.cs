/// <summary>
/// A neutral card that acts only in Endless mode, where it sets the ReverseAim flag in the Endless
/// level's RuntimeExtra; "ci_reverse_aim" is both its name and its description key.
/// </summary>
public class CIReverseAim : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
	}

	public override string GetName()
	{
		return "ci_reverse_aim";
	}

	public override string GetDescribe()
	{
		return "ci_reverse_aim";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/ReverseAim";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Guns aim behind the player until this level ends.
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.ReverseAim = true;
		}
	}
}
