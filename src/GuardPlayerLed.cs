using UnityEngine;

/// <summary>
/// The warning lamp on the player: normal, warning when an enemy gets near, alert when it is about
/// to touch. Each state is a lamp object of its own; GuardPlayer sets the state every 0.05 s, and
/// setting the state it already has changes nothing, so a lamp's animation is not restarted.
/// </summary>
public class GuardPlayerLed : MonoBehaviour
{
	public GameObject NormalLamp;
	public GameObject WarningLamp;
	public GameObject AlertLamp;

	public void Reset()
	{
		RunNormal();
	}

	public void RunNormal()
	{
		ShowLamp(NormalLamp);
	}

	public void RunWarning()
	{
		ShowLamp(WarningLamp);
	}

	public void RunAlert()
	{
		ShowLamp(AlertLamp);
	}

	protected void ShowLamp(GameObject lamp)
	{
		NormalLamp.SetActive(lamp == NormalLamp);
		WarningLamp.SetActive(lamp == WarningLamp);
		AlertLamp.SetActive(lamp == AlertLamp);
	}
}
