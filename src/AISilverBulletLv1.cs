/// <summary>
/// Shop entry for the first silver-bullet level: localization keys, icon, the player's
/// SilverBulletLv1 ability and an unlock price of 800, with no upgrade rule.
/// </summary>
public class AISilverBulletLv1 : AbilityItem
{
	public override string GetName()
	{
		return "ai_silver_bullet_lv1";
	}

	public override string GetDescribe()
	{
		return "itemdesc_ai_silver_bullet_lv1";
	}

	public override string GetIconPath()
	{
		return "Sprites/UI/Icons/Abilities/SilverBullet";
	}

	public override Ability GetAbility()
	{
		return MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.SilverBulletLv1;
	}

	public override int GetUnlockPrice()
	{
		return 800;
	}
}
