/// <summary>
/// Forces the player to take one random skill, shown under the skill's own name, icon and text.
/// </summary>
public class CISkill : CardItem
{
	private SkillItem _resultItem;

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

	public override void Reroll()
	{
		Item[] skillCategoryItems = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.GetSkillCategoryItems(1);
		this._resultItem = (SkillItem)skillCategoryItems[0];
	}

	public override void RunEffect()
	{
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// As with the gun card: the panel stays open and the swap panel has no cancel, so the
			// player cannot refuse the skill.
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete._doNotCloseNextComfirm = true;
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete.PanelChooseItemSkillSwitch.HideCancelBtn = true;
			MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete.ConfirmUseSetItem(this._resultItem);
		}
	}
}
