/*
 * Holds the player's skill components and two equip slots; the class is marked Serializable so
 * Unity can store its fields. UseSkillItem gets a Skill from a SkillItem and stores both in slot 0
 * or 1, UseSkillAt fires whatever skill a slot holds, and TakeOffSkill empties a slot by index or
 * by matching item. GetFreeSlotIdx reports the first empty slot, checking slot 0 first, or -1 when
 * both are full.
 */
using UnityEngine;

[System.Serializable]
public class GuardPlayerSkillPackage
{
    public SkillFlashLight FlashLight;
    public SkillSelfProtect SelfProtect;
    public SkillCircularSaw CircularSaw;
    public SkillAlugen Alugen;
    public SkillShockWave ShockWave;
    public SkillFastShooting FastShooting;
    public SkillSoulExplosion SoulExplosion;
    public SkillBackLight BackLight;
    public SkillMirrorGun MirrorGun;
    public SkillDoubleGun DoubleGun;
    public SkillGodMode GodMode;
    public SkillLaserCannon LaserCannon;
    public SkillRotateMachineGun RotateMachineGun;
    public SkillLandMineCircle LandMineCircle;
    public SkillWebGun WebGun;
    public SkillTriBladeGun TriBladeGun;
    public SkillElectricFence ElectricFence;
    public SkillSwordSlash  SwordSlash;
    public SkillAttUp       AttUp;
    public SkillLightningBall LightningBall;
    public SkillTraps Traps;
    public SkillSpikedTraps SpikedTraps;
    public SkillShadowGun ShadowGun;
    public SkillBigRoundExplosion BigRoundExplosion;

    //技能插槽，假设有两个
    public Skill Slot0;
    public Skill Slot1;
    int _useSlot = 0;

    public SkillItem Slot0Item;
    public SkillItem Slot1Item;

    /// <summary>
    /// An index other than 0 or 1 logs an error and returns; an empty slot is ignored without a
    /// message.
    /// </summary>
    public void UseSkillAt(int slotIdx)
    {
        if (slotIdx != 0 && slotIdx != 1)
        {
            Debug.LogError("bad skill slot idx:" + slotIdx);
            return;
        }
        if (slotIdx == 0)
        {
            if (Slot0 != null)
            {
                Slot0.UseSkill();
            }
        }
        else if (slotIdx == 1)
        {
            if (Slot1 != null)
            {
                Slot1.UseSkill();
            }
        }
    }

    /// <summary>
    /// Only "SelfProtect" is recognised; any other name gives null, which UseSkillDirectly reports
    /// as an error.
    /// </summary>
    public Skill GetSkillByName(string name)
    {
        if (name == "SelfProtect")
        {
            return SelfProtect;
        }
        return null;
    }

    public void UseSkillDirectly(string name)
    {
        Skill skill = GetSkillByName(name);
        if (skill == null)
        {
            Debug.LogError("can no find skill to use:" + name);
            return;
        }
        skill.UseSkill();
    }

    /// <summary>
    /// Emptiness is decided by the skill fields, not the item fields; for example, a filled Slot0
    /// with a null Slot1 gives 1.
    /// </summary>
    public int GetFreeSlotIdx()
    {
        if(Slot0 == null)
        {
            return 0;
        }

        if (Slot1 == null)
        {
            return 1;
        }
        
        return -1;
    }

    /// <summary>
    /// The item must not be null. A null skill from it leaves the slots unchanged, a slot other
    /// than 0 or 1 also does nothing, and an occupied slot is overwritten without TakeOffSkill.
    /// </summary>
    public void UseSkillItem(int slot, SkillItem si)
    {
        Debug.Log("UseSkillItem  " + slot);
        Skill skill = si.GetSkill();
        if(skill == null)
        {
            return;
        }
        if(slot == 0)
        {
            Slot0 = skill;
            Slot0Item = si;
        }
        else if(slot == 1)
        {
            Slot1 = skill;
            Slot1Item = si;
        }
    }

    public void TakeOffSkill(int slot)
    {
        if (slot == 0)
        {
            Slot0 = null;
            Slot0Item = null;
            
        }
        else if (slot == 1)
        {
            Slot1 = null;
            Slot1Item = null;
        }
    }


    /// <summary>
    /// Compares items by reference, slot 0 first; an item found in neither slot changes nothing.
    /// </summary>
    public void TakeOffSkill(SkillItem si)
    {
        if(Slot0Item == si)
        {
            TakeOffSkill(0);
        }
        else if(Slot1Item == si)
        {
            TakeOffSkill(1);
        }
    }
}
