/*
 * Drives one skill slot's on-screen button. Awake starts polling CheckAndDispSkillStatus every
 * 0.05 seconds, which reads the player's skill in slot SkillSlotIdx and sets the button's
 * interactability, icon tint and cooldown countdown. UseSkill looks up that same skill when
 * pressed, and RefreshIcon loads the slot item's sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SkillButton : MonoBehaviour
{
    public Button UIButton;
    public Text CDCountDown;
    public Image SkillImage;
    public int SkillSlotIdx;

    /// <summary>
    /// Polling period in seconds, read once by Awake; changing it later has no effect on the
    /// running repeat.
    /// </summary>
    protected float _checkCDInterval = 0.05f;

    protected void Awake()
    {
        if (UIButton == null)
        {
            UIButton = GetComponent<Button>();
        }
        // Starts with no delay, so the button shows the right state from its first frame.
        InvokeRepeating("CheckAndDispSkillStatus", 0, _checkCDInterval);
    }

    public void RefreshIcon()
    {
        SkillItem skillItem = GetSkillItem();
        if (skillItem != null)
        {
            SkillImage.sprite = Resources.Load <Sprite>(skillItem.GetIconPath());
        }
        else
        {
            SkillImage.sprite = null;
        }
    }

    public SkillItem GetSkillItem()
    {
        SkillItem skillItem = null;
        // Only slots 0 and 1 exist here; any other index yields null.
        if (SkillSlotIdx == 0)
        {
            skillItem = GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item;
        }
        else if (SkillSlotIdx == 1)
        {
            skillItem = GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item;
        }

        return skillItem;
    }

    public Skill GetSkill()
    {
        if (GamePlayCtrl.Instance.Player == null)
        {
            return null;
        }

        Skill skill = null;
        if (SkillSlotIdx == 0)
        {
            skill = GamePlayCtrl.Instance.Player.SkillPackage.Slot0;
        }
        else if (SkillSlotIdx == 1)
        {
            skill = GamePlayCtrl.Instance.Player.SkillPackage.Slot1;
        }

        return skill;
    }

    public void CheckAndDispSkillStatus()
    {
        // Hidden buttons skip the work, though the repeating call keeps firing.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        Skill skill = GetSkill();
        // An empty slot disables the button and hides both the countdown and the icon.
        if (skill == null)
        {
            if (UIButton.IsInteractable())
            {
                UIButton.interactable = false;
            }

            if (CDCountDown.gameObject.activeInHierarchy)
            {
                CDCountDown.gameObject.SetActive(false);
            }

			if (SkillImage.gameObject.activeInHierarchy) {
				SkillImage.gameObject.SetActive (false);
			}

            return;
        }

        // Re-shows the icon in case an earlier empty-slot pass hid it.
        SkillImage.gameObject.SetActive(true);

        if (skill.State == Skill.EState.Idle)
        {
            UIButton.interactable = true;
            SkillImage.color = new Color(0.7686f, 0.8274f, 0.996f);
        }
        else
        {
            UIButton.interactable = false;
            SkillImage.color = new Color(0.3f, 0.3f, 0.3f);
        }
        if (skill.State == Skill.EState.CD)
        {
            CDCountDown.gameObject.SetActive(true);
            // Rounds up so the last partial second still shows, e.g. ready at 12.3 and now 10.0
            // gives 2.3, shown as 3.
            int cdLeft = (int)Math.Ceiling(skill.GetNextCDOKTime() - Time.time);
			CDCountDown.text = cdLeft.ToString ();
        }
        else
        {
            CDCountDown.gameObject.SetActive(false);
        }
    }

    public void UseSkill()
    {
        Skill skill = GetSkill();
        // Presses on an empty slot do nothing.
        if (skill == null)
        {
            return;
        }
        skill.UseSkill();
    }
}
