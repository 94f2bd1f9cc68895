/// <summary>
/// A Negative card offered only in Endless mode when the gun package reports no free slot
/// (GetFreeSlotIdx returns -1). Its effect checks the same condition again, since slots may have
/// changed since the offer, then removes the gun at an index drawn by RandomIdx(2, false).
/// </summary>
public class CILoseGun : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Negative;
	}

	public override string GetName()
	{
		return "ci_lose_gun";
	}

	public override string GetDescribe()
	{
		return "ci_lose_gun";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/LoseGun";
	}

	public override bool ShouldPutIn()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() == -1;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() == -1)
		{
			int index = RandomUtil.RandomIdx(2, false);
			MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.TakeOffGun(index);
		}
	}
}
