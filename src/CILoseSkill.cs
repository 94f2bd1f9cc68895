/// <summary>
/// A Negative card offered only in Endless mode when the skill package reports no free slot
/// (GetFreeSlotIdx returns -1). Its effect checks that same condition again, then takes off the
/// skill at an index drawn by RandomIdx(2, false); in any other case it does nothing.
/// </summary>
public class CILoseSkill : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Negative;
	}

	public override string GetName()
	{
		return "ci_lose_skill";
	}

	public override string GetDescribe()
	{
		return "ci_lose_skill";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/LoseSkill";
	}

	public override bool ShouldPutIn()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GetFreeSlotIdx() == -1;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GetFreeSlotIdx() == -1)
		{
			int index = RandomUtil.RandomIdx(2, false);
			MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.TakeOffSkill(index);
		}
	}
}
