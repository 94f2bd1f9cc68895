/*
 * Shows a localized level or mission title as text that fades in and then out, and deactivates its
 * object when the fade-out completes. The object starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UITipLevelStart : MonoBehaviour
{
	public Text LevelText;

	protected void Awake()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Fades in over 1 second and out over 3 seconds. Level 3 shows the localized word followed by
	/// " 3".
	/// </summary>
	public void ShowLevel(int level)
	{
		gameObject.SetActive(true);
		LevelText.text = JsonLocalization.GetLanText("word_level") + " " + level;
		Sequence s = DOTween.Sequence();
		s.Append(LevelText.DOFade(1f, 1f));
		s.Append(LevelText.DOFade(0f, 3f).OnComplete(delegate
		{
			gameObject.SetActive(false);
		}));
	}

	public void ShowMissionTitle(string titleKey)
	{
		gameObject.SetActive(true);
		LevelText.text = JsonLocalization.GetLanText(titleKey);
		Sequence s = DOTween.Sequence();
		s.Append(LevelText.DOFade(1f, 0.5f));
		// SetDelay holds the title for 1.5 seconds before the 3-second fade-out, so the sequence
		// runs 0.5 + 1.5 + 3 = 5 seconds.
		s.Append(LevelText.DOFade(0f, 3f).SetDelay(1.5f).OnComplete(delegate
		{
			gameObject.SetActive(false);
		}));
	}

	/// <summary>
	/// Maps mission numbers 2, 3 and 4 to tutorial text keys. Any other number, 6 included, leaves
	/// the key empty, so nothing is shown.
	/// </summary>
	public void ShowMissionTitle(int missionNumber)
	{
		string titleKey = string.Empty;
		switch (missionNumber)
		{
		case 2:
			titleKey = "tutorial_good_luck";
			break;
		case 3:
			titleKey = "tutorial_fast_enemy";
			break;
		case 4:
			titleKey = "tutorial_long_press";
			break;
		case 6:
			break;
		}
		if (!string.IsNullOrEmpty(titleKey))
		{
			ShowMissionTitle(titleKey);
		}
	}
}
