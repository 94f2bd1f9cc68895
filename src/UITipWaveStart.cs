/*
 * Shows the localized "wave" word with the wave number, fading in over 0.5 seconds and out over 2
 * seconds, then hides itself. It starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UITipWaveStart : MonoBehaviour
{
	public Text WaveText;

	protected void Awake()
	{
		gameObject.SetActive(false);
	}

	public void ShowWave(int wave)
	{
		Debug.Log("ShowWave" + wave);
		gameObject.SetActive(true);
		WaveText.text = JsonLocalization.GetLanText("word_wave") + " " + wave;
		Sequence s = DOTween.Sequence();
		s.Append(WaveText.DOFade(1f, 0.5f));
		s.Append(WaveText.DOFade(0f, 2f).OnComplete(delegate
		{
			gameObject.SetActive(false);
		}));
	}
}
