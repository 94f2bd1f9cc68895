/// <summary>
/// A Negative card whose effect, only in Endless play mode, sets the NextSkillForbbiden runtime
/// flag; in any other mode running it changes nothing.
/// </summary>
public class CISkillForbbiden : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Negative;
	}

	public override string GetName()
	{
		return "ci_skill_forbbiden";
	}

	public override string GetDescribe()
	{
		return "ci_skill_forbbiden";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/SkillForbbiden";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.RuntimeExtra.NextSkillForbbiden = true;
		}
	}
}
