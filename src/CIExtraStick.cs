/// <summary>
/// A Negative card whose effect, in Endless play mode only, sets the NextExtraStick flag on the
/// endless mode's NotCalculateThingCtrl; in other modes running it changes nothing.
/// </summary>
public class CIExtraStick : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Negative;
	}

	public override string GetName()
	{
		return "ci_extra_stick";
	}

	public override string GetDescribe()
	{
		return "ci_extra_stick";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/ExtraStick";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.NextExtraStick = true;
		}
	}
}
