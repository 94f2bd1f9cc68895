/// <summary>
/// Picks one hit sound per hit and plays it through the shared sound manager. For a whole enemy, a
/// dead enemy gets HitToDie. Otherwise a bullet's own HitSoundEffectName wins. Failing that, the
/// skin type chooses the glass, metal or shell sound, with flesh as the fallback. Body parts follow
/// the same order but have no death check and no shell case, so a shell body part plays the flesh
/// sound.
/// </summary>
public class EnemySoundEffectCtrl
{
	public static void PlayOnHitSound(Enemy enemy, Bullet bullet)
	{
		if (enemy.HasDead())
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitToDie", true);
		}
		else if (!string.IsNullOrEmpty(bullet.HitSoundEffectName))
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(bullet.HitSoundEffectName, true);
		}
		else if (enemy.SkinType == Enemy.ESkinType.Glass)
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnGlass", true);
		}
		else if (enemy.SkinType == Enemy.ESkinType.Metal)
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnMetal", true);
		}
		else if (enemy.SkinType == Enemy.ESkinType.Shell)
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnBodyShell", true);
		}
		else
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnBodyFlesh", true);
		}
	}

	public static void PlayOnBodyHitSound(EnemyBodyPart bodyPart, Bullet bullet)
	{
		if (!string.IsNullOrEmpty(bullet.HitSoundEffectName))
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect(bullet.HitSoundEffectName, true);
		}
		else if (bodyPart.BodyPartSkinType == Enemy.ESkinType.Glass)
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnGlass", true);
		}
		else if (bodyPart.BodyPartSkinType == Enemy.ESkinType.Metal)
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnMetal", true);
		}
		else
		{
			MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("HitOnBodyFlesh", true);
		}
	}
}
