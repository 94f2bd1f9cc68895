/*
 * Pause panel: while it is shown, gameplay control is off and one of two button areas is chosen.
 * When it closes, control returns, the banner is hidden if ads are in use, and endless mode gets
 * its time scale back.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelPause : UIPanel {
	public GameObject NoAdsVerArea;
	public GameObject AdsVerArea;

	protected override void OnEnable ()
	{
		base.OnEnable ();

		GamePlayCtrl.Instance.PlayCtrlAble = false;

		if(ADUtil.IsUsingAD())
		{
			ADUtil.Instance.ShowBannerAD();
			NoAdsVerArea.SetActive(false);
			AdsVerArea.SetActive(true);
		}
		else
		{
			// Without ads, endless mode still shows the ads-version area, while the other modes
			// show the no-ads area.
			if(GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
			{
				NoAdsVerArea.SetActive(false);
				AdsVerArea.SetActive(true);
			}
			else
			{
				NoAdsVerArea.SetActive(true);
				AdsVerArea.SetActive(false);
			}
		}
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		
		GamePlayCtrl.Instance.PlayCtrlAble = true;

		if(ADUtil.IsUsingAD())
		{
			ADUtil.Instance.HideBannerAD();
		}

		// Only endless mode resets the time scale here: 1.4 when the run has the faster-time
		// extra, otherwise 1.
		if(GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			// return to normal time scale
			if(GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.TimeFaster)
			{
				Time.timeScale = 1.4f;
			}
			else
			{
				Time.timeScale = 1.0f;
			}
		}
	}

	public void Exit()
	{
		UICanvas.Instance.PanelGameOver.CheckPlayGameEndAds();

		UICanvas.Instance.AdaptExit();
	}
}
