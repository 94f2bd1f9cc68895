/// <summary>
/// A Negative card that removes _hp health, 1 unless SetHP changes it, and shows that amount as
/// "-N". Both the offer and the effect require current HP of at least 2. At HP 3 with _hp 1 it
/// leaves 2; at HP 1 the effect does nothing.
/// </summary>
public class CILoseHP : CardItem
{
	private int _hp = 1;

	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Negative;
	}

	public override string GetName()
	{
		return "ci_lose_hp";
	}

	public override string GetDescribe()
	{
		return "ci_lose_hp";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Cards/LoseHP";
	}

	public override string GetExplanation()
	{
		return "-" + this.GetHP();
	}

	public void SetHP(int s)
	{
		this._hp = s;
	}

	public int GetHP()
	{
		return this._hp;
	}

	public override bool ShouldPutIn()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP >= 2;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP >= 2)
		{
			MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP -= this.GetHP();
		}
	}
}
