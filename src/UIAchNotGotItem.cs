/*
 * Fills a not-yet-achieved row for an achievement, either with its real icon, texts and progress,
 * or with grey question-mark placeholders when the achievement says it should stay hidden. The
 * group counter and the choice between the progress and plain layouts are set here too.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAchNotGotItem : MonoBehaviour
{
    public Text GroupTotal; // 特殊成就的等级 -- 0/5, etc.
    public Image Icon;
    // for Phone layout
    public Text Name1;
    public Text Desc1;
    public Slider ProgressSlider;
    public Text ProgressTxt;
    // for Comm layout
    public Text Name2;
    public Text Desc2;

    public GameObject ProgressGO; // for Phone layout
    public GameObject NoProgressGO; // for Comm layout

    public GameAchievementBase AchItem;


    public void ShowAsNotGotAch(GameAchievementBase item, int grpCurrrent, int grpTotal)
    {
        AchItem = item;

        if (item.ShouldShowNotAchieved())
        {
            // A group with one or no level shows no counter; otherwise the counter reads, for
            // example, "2/5".
            if (grpTotal <= 1)
            {
                GroupTotal.text = string.Empty;
            }
            else
            {
                GroupTotal.text = grpCurrrent + "/" + grpTotal;
            }

            Icon.sprite = Resources.Load<Sprite>(item.GetIconPath());
            Icon.color = item.GetIconColor();
            Name1.text = item.GetAchLocalDispName();
            Desc1.text = item.GetAchLocalDesc();
            Name2.text = item.GetAchLocalDispName();
            Desc2.text = item.GetAchLocalDesc();
            // Fraction of the goal, for example 3 of 10 gives 0.3 on the slider; the casts avoid
            // integer division, which would give 0.
            ProgressSlider.value = (float) item.GetProgressAmt() / (float) item.GetGoalAmt();
            ProgressTxt.text = item.GetProgressAmt() + " / " + item.GetGoalAmt();
            // Only achievements that opt in show the progress bar; the others use the plain
            // layout.
            if (item.ShouldShowGoalAmt())
            {
                ProgressGO.SetActive(true);
                NoProgressGO.SetActive(false);
            }
            else
            {
                ProgressGO.SetActive(false);
                NoProgressGO.SetActive(true);
            }
        }
        else
        {
            GroupTotal.text = string.Empty;
            Icon.sprite = Resources.Load<Sprite>("Sprites/UI/Icons/Ach/Unknown");
            Icon.color = Color.grey;
            Name1.text = "???";
            Desc1.text = "??????";
            Name2.text = "???";
            Desc2.text = "??????";
            ProgressGO.SetActive(false);
            NoProgressGO.SetActive(true);
        }

    }

}
