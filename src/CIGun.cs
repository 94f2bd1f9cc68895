/// <summary>
/// A card that wraps one weapon item: its name, description and icon are passed through from that
/// weapon and are empty strings until one is set. GetItem draws a weapon on first use through
/// Reroll, which asks the endless mode for one gun-category item and keeps the first. In Endless
/// mode, running the effect hands that weapon to the level-complete panel, marking the panel to
/// stay open after this confirm and hiding the gun-switch cancel button, so the gun has to be
/// taken.
/// </summary>
public class CIGun : CardItem
{
	private WeaponItem _resultItem;

	public override CardItem.ECategory GetCategory()
	{
		return CardItem.ECategory.Neutral;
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
		// Builds "prefix + weapon name + ':' + localized weapon description" from localization
		// keys.
		return JsonLocalization.GetLanText("prefix_must_take", new string[0]) + this._resultItem.GetLocalizedName() + ":" + JsonLocalization.GetLanText(this._resultItem.GetDescribe(), new string[0]);
	}

	public override string GetIconPath()
	{
		if (this._resultItem == null)
		{
			return string.Empty;
		}
		return this._resultItem.GetIconPath();
	}

	public void SetItem(WeaponItem i)
	{
		this._resultItem = i;
	}

	public override void Reroll()
	{
		Item[] gunCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetGunCategoryItems(1);
		this.SetItem((WeaponItem)gunCategoryItems[0]);
	}

	public WeaponItem GetItem()
	{
		if (this._resultItem == null)
		{
			this.Reroll();
		}
		return this._resultItem;
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// Both flags are set before ConfirmUseSetItem, because that call may open the switch
			// panel or finish the use at once, and both paths read them.
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete._doNotCloseNextComfirm = true;
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete.PanelChooseItemGunSwitch.HideCancelBtn = true;
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete.ConfirmUseSetItem(this.GetItem());
		}
	}
}
