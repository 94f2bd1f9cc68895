/// <summary>
/// A positive card that restores _hp, one point, of the player's HP in Endless mode and shows that
/// amount as "+1"; ShouldPutIn keeps it out while HP is full.
/// </summary>
public class CIRegenHP : CardItem
{
	private int _hp = 1;

	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		return "ci_regen_hp";
	}

	public override string GetDescribe()
	{
		return "ci_regen_hp";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/RegenHP";
	}

	public override string GetExplanation()
	{
		return "+" + this._hp;
	}

	public override bool ShouldPutIn()
	{
		// False once CurrentHP has reached MaxHP.
		return MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP < MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP;
	}

	public override void RunEffect()
	{
		// Other modes get no HP.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.Player.RestoreHP(this._hp);
		}
	}
}
