using UnityEngine;

/// <summary>
/// The player's HP as a row of pips, one for each point of MaxHP, lit up to CurrentHP.
/// </summary>
public class HPDisp : MonoBehaviour
{
	public TwoStateItemCtrl HPItemsCtrl;

	/// <summary>
	/// Rebuilds the row for the current MaxHP, which a character or an ability may have changed.
	/// </summary>
	public void RefreshOnGameStart()
	{
		HPItemsCtrl.SetInitItems(HPItemsCtrl.transform, MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP);
		Refresh();
	}

	public void Refresh()
	{
		HPItemsCtrl.DispItemsByIntValue(MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP);
	}
}
