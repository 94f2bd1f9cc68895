/// <summary>
/// Shop entry for the first machinegun-component level: localization keys, icon, the player's
/// MachinegunCmpntLv1 ability and an unlock price of 800, with no upgrade rule.
/// </summary>
public class AIMachinegunCmpntLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_machinegun_cmpnt_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_machinegun_cmpnt_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/MachinegunCmpnt";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.MachinegunCmpntLv1;
	}

	public override int GetUnlockPrice()
	{
		return 800;
	}
}
