/*
 * Holds scene references to the fire, switch and skill buttons.
 */
using UnityEngine;

public class NoTouchGamePlayArea : MonoBehaviour
{
    public FireButton FireBtn;
    public SwitchButton SwitchBtn;
    public SkillButton[] SkillBtns;
    public GameObject SkillForbiddenUI;
}
