/*
 * Holds per-mission settings: the star award, the title, gun and skill slot names, and an ability
 * name. The first gun slot defaults to WIRifleGun.
 */
using UnityEngine;

public class MissionConfig : MonoBehaviour {

    public int Award = 0;

    public string Title = string.Empty;

    public string GunSlot0 = "WIRifleGun";
    public string GunSlot1 = string.Empty;

    public string SkillSlot0 = string.Empty;
    public string SkillSlot1 = string.Empty;

    public string Ability = string.Empty;
}
