/*
 * Groups the player's abilities by family and level and answers, for each family, which level is
 * currently in use. Families with more than one level are checked from the highest level down, and
 * the first level whose IsUsing reports true is returned, so a higher level wins over a lower one
 * still marked as using. A family with nothing in use yields null. GetUsingByName maps a family
 * name string onto the matching getter.
 */
using UnityEngine;

[System.Serializable]
public class GuardPlayerAbilityPackage
{
    /// <summary>
    /// Each getter calls IsUsing on its family's fields without a null check, so every level field
    /// must be assigned before that family's getter runs.
    /// </summary>
    public AbilityDefenseBallLv1 DefenseBallLv1;
    public AbilityDefenseBallLv2 DefenseBallLv2;
    public AbilityDefenseBallLv3 DefenseBallLv3;
    public AbilityVisionLv1 VisionLv1;
    public AbilityVisionLv2 VisionLv2;
    public AbilityCriticalLv1 CriticalLv1;
    public AbilityCriticalLv2 CriticalLv2;
    public AbilityCriticalLv3 CriticalLv3;
    public AbilityMaxHPLv1 MaxHPLv1;
    public AbilityMaxHPLv2 MaxHPLv2;
    public AbilityMaxHPLv3 MaxHPLv3;
    public AbilitySkillCDLv1 SkillCDLv1;
    public AbilitySkillCDLv2 SkillCDLv2;
    public AbilityCenterLightLv1 CenterLightLv1;
    public AbilitySilverBulletLv1 SilverBulletLv1;
    public AbilityWaveRestoreLv1 WaveRestoreLv1;
    public AbilityWaveRestoreLv2 WaveRestoreLv2;
    public AbilityMachinegunCmpntLv1 MachinegunCmpntLv1;
    public AbilityFlareShockLv1 FlareShockLv1;
    public AbilityBackLightDamageLv1 BackLightDamageLv1;
    public AbilityTrapMasterLv1 TrapMasterLv1;
    public AbilityMoneyLv1 MoneyLv1;
    public AbilityMoneyLv2 MoneyLv2;
    public AbilityTriCrossbowLv1 TriCrossbowLv1;
    public AbilityMilkLv1 MilkLv1;
    public AbilityTriBladeLv1 TriBladeLv1;
    public AbilityGunFireLv1 GunFireLv1;
    public AbilityShadowAutoAimLv1 ShadowAutoAimLv1;
    public AbilityAutoProtectLv1 AutoProtectLv1;
    public AbilityAutoProtectLv2 AutoProtectLv2;
    public AbilityLightningStrikeLv1 LightningStrikeLv1;
    public AbilityLightningStrikeLv2 LightningStrikeLv2;
    public AbilityLightningStrikeLv3 LightningStrikeLv3;


    /// <summary>
    /// For example, with Lv1 and Lv3 both reporting using, Lv3 is returned and Lv1 is never
    /// checked.
    /// </summary>
    public Ability GetUsingDefenseBall()
    {
        if (this.DefenseBallLv3.IsUsing())
        {
            return DefenseBallLv3;
        }

        if (this.DefenseBallLv2.IsUsing())
        {
            return DefenseBallLv2;
        }

        if (this.DefenseBallLv1.IsUsing())
        {
            return DefenseBallLv1;
        }
        return null;
    }

    /// <summary>
    /// Only two vision levels exist, so the check starts at level 2.
    /// </summary>
    public Ability GetUsingVision()
    {
        if (this.VisionLv2.IsUsing())
        {
            return VisionLv2;
        }
        if (this.VisionLv1.IsUsing())
        {
            return VisionLv1;
        }
        return null;
    }

    /// <summary>
    /// Uses the same top-down order as the defense ball check, so CriticalLv3 wins over the others.
    /// </summary>
    public Ability GetUsingCritical()
    {
        if (this.CriticalLv3.IsUsing())
        {
            return CriticalLv3;
        }

        if (this.CriticalLv2.IsUsing())
        {
            return CriticalLv2;
        }

        if (this.CriticalLv1.IsUsing())
        {
            return CriticalLv1;
        }
        return null;
    }

    /// <summary>
    /// There are three max HP levels, checked from level 3 down to level 1.
    /// </summary>
    public Ability GetUsingMaxHP()
    {
        if (this.MaxHPLv3.IsUsing())
        {
            return MaxHPLv3;
        }

        if (this.MaxHPLv2.IsUsing())
        {
            return MaxHPLv2;
        }

        if (this.MaxHPLv1.IsUsing())
        {
            return MaxHPLv1;
        }
        return null;
    }

    /// <summary>
    /// There are two skill CD levels; level 2 is checked first.
    /// </summary>
    public Ability GetUsingSkillCD()
    {
        if (this.SkillCDLv2.IsUsing())
        {
            return SkillCDLv2;
        }

        if (this.SkillCDLv1.IsUsing())
        {
            return SkillCDLv1;
        }
        return null;
    }

    /// <summary>
    /// A family with a single level only wraps that level's IsUsing check, returning the ability or
    /// null.
    /// </summary>
    public Ability GetUsingCenterLight()
    {
        if (this.CenterLightLv1.IsUsing())
        {
            return CenterLightLv1;
        }
        return null;
    }

    /// <summary>
    /// SilverBullet, like CenterLight, has only level 1.
    /// </summary>
    public Ability GetUsingSilverBullet()
    {
        if (this.SilverBulletLv1.IsUsing())
        {
            return SilverBulletLv1;
        }
        return null;
    }

    /// <summary>
    /// WaveRestore has two levels, checked level 2 first and then level 1.
    /// </summary>
    public Ability GetUsingWaveRestore()
    {
        if (this.WaveRestoreLv2.IsUsing())
        {
            return WaveRestoreLv2;
        }

        if (this.WaveRestoreLv1.IsUsing())
        {
            return WaveRestoreLv1;
        }
        return null;
    }

    public Ability GetUsingMachinegunCmpnt()
    {
        if (this.MachinegunCmpntLv1.IsUsing())
        {
            return MachinegunCmpntLv1;
        }
        return null;
    }

    public Ability GetUsingFlareShock()
    {
        if (this.FlareShockLv1.IsUsing())
        {
            return FlareShockLv1;
        }
        return null;
    }

    public Ability GetUsingBackLightDamage()
    {
        if (this.BackLightDamageLv1.IsUsing())
        {
            return BackLightDamageLv1;
        }
        return null;
    }

    public Ability GetUsingTrapMaster()
    {
        if (this.TrapMasterLv1.IsUsing())
        {
            return TrapMasterLv1;
        }
        return null;
    }

    /// <summary>
    /// Money has two levels; level 2 wins when both report using.
    /// </summary>
    public Ability GetUsingMoney()
    {
        if (this.MoneyLv2.IsUsing())
        {
            return MoneyLv2;
        }

        if (this.MoneyLv1.IsUsing())
        {
            return MoneyLv1;
        }
        return null;
    }

    public Ability GetUsingTriCrossbow()
    {
        if (this.TriCrossbowLv1.IsUsing())
        {
            return TriCrossbowLv1;
        }
        return null;
    }

    public Ability GetUsingMilk()
    {
        if (this.MilkLv1.IsUsing())
        {
            return MilkLv1;
        }
        return null;
    }

    public Ability GetUsingTriBlade()
    {
        if (this.TriBladeLv1.IsUsing())
        {
            return TriBladeLv1;
        }
        return null;
    }

    public Ability GetUsingGunFire()
    {
        if (this.GunFireLv1.IsUsing())
        {
            return GunFireLv1;
        }
        return null;
    }

    public Ability GetUsingShadowAutoAim()
    {
        if (this.ShadowAutoAimLv1.IsUsing())
        {
            return ShadowAutoAimLv1;
        }
        return null;
    }

    /// <summary>
    /// AutoProtect has two levels, checked level 2 first and then level 1.
    /// </summary>
    public Ability GetUsingAutoProtect()
    {
        if (this.AutoProtectLv2.IsUsing())
        {
            return AutoProtectLv2;
        }

        if (this.AutoProtectLv1.IsUsing())
        {
            return AutoProtectLv1;
        }
        return null;
    }

    /// <summary>
    /// LightningStrike has three levels, checked from level 3 down to level 1.
    /// </summary>
    public Ability GetUsingLightningStrike()
    {
        if (this.LightningStrikeLv3.IsUsing())
        {
            return LightningStrikeLv3;
        }

        if (this.LightningStrikeLv2.IsUsing())
        {
            return LightningStrikeLv2;
        }

        if (this.LightningStrikeLv1.IsUsing())
        {
            return LightningStrikeLv1;
        }
        return null;
    }

    /// <summary>
    /// Keys are exact, case-sensitive family names matching the getter names. "Critical" returns
    /// GetUsingCritical's result, while "critical", a null name or any unlisted name falls through
    /// to null.
    /// </summary>
    public Ability GetUsingByName(string name)
    {
        switch (name)
        {
            case "DefenseBall": return GetUsingDefenseBall();
            case "Vision": return GetUsingVision();
            case "Critical": return GetUsingCritical();
            case "MaxHP": return GetUsingMaxHP();
            case "SkillCD": return GetUsingSkillCD();
            case "CenterLight": return GetUsingCenterLight();
            case "SilverBullet": return GetUsingSilverBullet();
            case "WaveRestore": return GetUsingWaveRestore();
            case "MachinegunCmpnt": return GetUsingMachinegunCmpnt();
            case "FlareShock": return GetUsingFlareShock();
            case "BackLightDamage": return GetUsingBackLightDamage();
            case "TrapMaster": return GetUsingTrapMaster();
            case "Money": return GetUsingMoney();
            case "TriCrossbow": return GetUsingTriCrossbow();
            case "Milk": return GetUsingMilk();
            case "TriBlade": return GetUsingTriBlade();
            case "GunFire": return GetUsingGunFire();
            case "ShadowAutoAim": return GetUsingShadowAutoAim();
            case "AutoProtect": return GetUsingAutoProtect();
            case "LightningStrike": return GetUsingLightningStrike();
        }
        return null;
    }
}
