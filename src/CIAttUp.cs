/// <summary>
/// Endless-mode card that raises gun damage by a fixed 10 percent through the gun package; it has
/// no reroll, so every copy is the same.
/// </summary>
public class CIAttUp : CardItem
{
	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		return "ci_att_up";
	}

	public override string GetDescribe()
	{
		return "ci_att_up";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/AttUp";
	}

	public override string GetExplanation()
	{
		// Fixed text that matches the 0.1 passed in RunEffect.
		return "+10%";
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Lasts the whole run, for every gun that can use the bonus.
			MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.AddAttUpPercent(0.1f);
		}
	}
}
