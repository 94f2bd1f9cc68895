/// <summary>
/// Gives the player one random ability for free, shown under the ability's own name, icon and text.
/// </summary>
public class CIAbility : CardItem
{
	private AbilityItem _resultItem;

	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Positive;
	}

	public override string GetName()
	{
		if (this._resultItem == null)
		{
			return string.Empty;
		}
		return this._resultItem.GetName();
	}

	public override string GetDescribe()
	{
		if (this._resultItem == null)
		{
			return string.Empty;
		}
		return this._resultItem.GetDescribe();
	}

	public override string GetLocalizedDescribe()
	{
		if (this._resultItem == null)
		{
			return string.Empty;
		}
		return JsonLocalization.GetLanText("prefix_free_take", new string[0]) + this._resultItem.GetLocalizedName() + ":" + JsonLocalization.GetLanText(this._resultItem.GetDescribe(), new string[0]);
	}

	public override string GetIconPath()
	{
		if (this._resultItem == null)
		{
			return string.Empty;
		}
		return this._resultItem.GetIconPath();
	}

	/// <summary>
	/// The ability pool gives null when too few abilities are left to offer.
	/// </summary>
	public override bool ShouldPutIn()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless && MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetAbilityCategoryItems(1) != null;
	}

	public override void Reroll()
	{
		Item[] abilityCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetAbilityCategoryItems(1);
		this._resultItem = (AbilityItem)abilityCategoryItems[0];
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Keeps the panel open after this free pick, so the player still chooses the level reward.
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete._doNotCloseNextComfirm = true;
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete.ConfirmUseSetItem(this._resultItem);
		}
	}
}
