/*
 * Tutorial overlay that halts all gameplay joysticks while it is shown and resumes them when it is
 * hidden. It can also hide one child object until a real-time delay has passed, and on tablets it
 * swaps its phone layout for a tablet layout.
 */
using UnityEngine;

public class TutorialMask : UIPanel {
	public GameObject DelayToShow;
	public float DelayShowSec;
	protected float _toShowDelayTime;
	public bool TabletFit;
	public GameObject PhoneDisp;
	public GameObject TabletDisp;

	protected virtual void Start () 
	{
		if(TabletFit && UITabletDispCtrl.IsTablet())
		{
			PhoneDisp.SetActive(false);
			TabletDisp.SetActive(true);
		}
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		
		if(DelayToShow != null && DelayShowSec > 0)
		{
			DelayToShow.SetActive(false);
			// realtimeSinceStartup ignores Time.timeScale, so the delay also runs while the game
			// is paused. Update shows the object once this time has passed and then sets it to -1
			// to stop.
			_toShowDelayTime = Time.realtimeSinceStartup + DelayShowSec;
		}


		UICanvas.Instance.PanelGamePlay.StopAllJoyStick();
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable ();

		UICanvas.Instance.PanelGamePlay.ResumeAllJoyStick();
	}

	public virtual void Update()
	{
		if(_toShowDelayTime > 0 && _toShowDelayTime <= Time.realtimeSinceStartup)
		{
			DelayShowThing();
			_toShowDelayTime = -1.0f;
		}
	}

	public void DelayShowThing()
	{
		DelayToShow.SetActive(true);
	}
}
