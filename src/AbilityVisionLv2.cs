/// <summary>
/// Widens the light sector to 90 degrees, discards the level-one vision ability, then requests a
/// lighting refresh.
/// </summary>
public class AbilityVisionLv2 : Ability
{
    public override void UseAbility()
    {
        base.UseAbility();
        MonoSingleton<GamePlayCtrl>.Instance.LightSector.UseAngle(PlayerLightSector.EAngle.Angle90);
        MonoSingleton<GamePlayCtrl>.Instance.Player.AbilityPacakge.VisionLv1.DiscardAbility();
        MonoSingleton<GamePlayCtrl>.Instance.NeedUpdateLight();
    }
}
