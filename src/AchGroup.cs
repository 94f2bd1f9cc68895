/// <summary>
/// 成就分组：同一组的成就按清单顺序是一级一级的，成就面板每组只显示第一个还没达成的（如 2/3）。
/// </summary>
public class AchGroup
{
    /// <summary>
    /// Values are numbered from 0 in declaration order (Kill is 0, AllLightOn is 18), so adding
    /// members only at the end keeps every existing number unchanged.
    /// </summary>
    public enum EAchGroup
    {
        Kill,
        PlayTime,
        MoneyEarned,
        LevelPass,
        NormalLevelPass,
        NoInjuryPass,
        NoHPRegen,
        HardPass,
        BossHardKill,
        MoneyInOneRun,
        GunUpgrade,
        HPRestore,
        FlameGun,
        LandmineCircle,
        DefenseAvoidInjury,
        InjuredFromBehind,
        Dead,
        SilverBullet,
        AllLightOn,
    }
}
