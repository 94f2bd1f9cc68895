/// <summary>
/// A base card whose defaults are Neutral, always offered, always usable, and a Reroll that does
/// nothing; subclasses override these.
/// </summary>
public class CardItem : Item
{
	public enum ECategory
	{
		Positive,
		Neutral,
		Negative
	}

	public virtual ECategory GetCategory()
	{
		return ECategory.Neutral;
	}

	public virtual bool ShouldPutIn()
	{
		return true;
	}

	public virtual void Reroll()
	{
	}

	public virtual bool IsUsable()
	{
		return true;
	}
}
