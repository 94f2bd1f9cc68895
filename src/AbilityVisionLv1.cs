/// <summary>
/// Widens the player's light sector to 75 degrees and asks the game controller to refresh lighting.
/// </summary>
public class AbilityVisionLv1 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();
        MonoSingleton<GamePlayCtrl>.Instance.LightSector.UseAngle(PlayerLightSector.EAngle.Angle75);
        MonoSingleton<GamePlayCtrl>.Instance.NeedUpdateLight();
    }
}
