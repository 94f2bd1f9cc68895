/// <summary>
/// Endless-mode card that raises both carried guns by one upgrade level. ShouldPutIn offers it only
/// when there is a gun to raise, and RunEffect checks each slot on its own, so one empty slot is
/// skipped.
/// </summary>
public class CIGunLvPlus : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		return "ci_gun_lv_plus";
	}

	public override string GetDescribe()
	{
		return "ci_gun_lv_plus";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/GunLvPlus";
	}

	public override bool ShouldPutIn()
	{
		// Offered only when at least one of the two slots holds a gun; it does not check the game
		// mode.
		return MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0 != null || MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1 != null;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Both carried guns go up one level.
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0 != null)
			{
				// Runs only for a filled slot, so a single carried gun still gets its level.
				MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0.SetUpgradeLevelUp();
			}
			if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1 != null)
			{
				MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1.SetUpgradeLevelUp();
			}
		}
	}
}
