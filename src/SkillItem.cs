/*
 * Item whose effect puts the item itself into a free skill slot, if GetFreeSlotIdx finds one, and
 * then clears its new-unlock mark.
 */
using UnityEngine;

public class SkillItem : UpgradeAbleItem
{
    public SkillItem() {
    }

    public virtual Skill GetSkill() {
        return null;
    }

    public override void RunEffect() {
        Skill skill = GetSkill();
        if (skill == null)
        {
            Debug.LogError("can not find skill item to use");
        }
        int freeSlotIdx = GamePlayCtrl.Instance.Player.SkillPackage.GetFreeSlotIdx();
        // -1 means there is no free slot: nothing is placed, but the new mark is still cleared.
        if (freeSlotIdx > -1)
        {
            GamePlayCtrl.Instance.Player.SkillPackage.UseSkillItem(freeSlotIdx, this);
        }
        else
        {
            //no free slot
        }

        CheckAndSetNotNewUnlocked();
    }
}
