/*
 * Endless mode start panel. It shows the best score, the player's stars and the focused
 * character's star price, charges that price on Play, and starts an endless game with the chosen
 * illumination and character. While ads are in use, it polls once a second to toggle an ad gift
 * button and redraw changed star counts. The price view redraws on focus change, on enable, and
 * when EndlessQuickStartCtrl calls OnCharactorFocusChanged after a purchase.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIEndlessModeCtrl : MonoBehaviour {

	public Text TxtBestScore;
	public UIScrollFocus SubmodeFocus;
	public UIScrollFocus IlluminationFocus;
	public UIScrollFocus CharactorFocus;

    public EndlessQuickStartCtrl QuickStartCtrl;

    public Text OwnStarNumber;
    public Text CostStarNumber;

    public GameObject NoCostInPlay;
    public GameObject CostInPlay;

    public GameObject ADGiftButton;

    public void Awake()
    {
        // The handler is subscribed in Awake and removed in OnDestroy, so it stays attached while
        // the panel is disabled.
        CharactorFocus.OnFocusChanged += OnCharactorFocusChanged;

        // The gift button stays hidden until RefreshADTGift finds a gift ready.
        ADGiftButton.SetActive(false);
    }

    public void OnDestroy()
    {
        CharactorFocus.OnFocusChanged -= OnCharactorFocusChanged;
    }

    // The gift poll stops while the panel is hidden; OnEnable starts it again.
    protected void OnDisable()
    {
        CancelInvoke("RefreshADTGift");
    }

	protected void OnEnable(){
        if(ADUtil.IsUsingAD())
        {
            InvokeRepeating("RefreshADTGift", 0, 1);
        }

		TxtBestScore.text = ""+EndlessLevelModeCtrl.GetMaxRankScore();

        RefreshStarNumberWhenChanged();

        OnCharactorFocusChanged();

        CheckPurchaseTip();
	}

    public void CheckPurchaseTip()
    {
        // Uses the play count minus one, so the purchase panel opens when the count is 11, 21, 31
        // and so on. It opens only for players who see ads and have not bought ad removal.
        int playTImes = GameStatistic.GetStatNumber(GameStatistic.EItem.PlayTimes);
        playTImes--;

        if(playTImes>0 && playTImes%10 == 0 && ADUtil.IsUsingAD() && !ADUtil.IsNoAdsPurchased() )
        {
            UICanvas.Instance.GamePurchaseCtrl.gameObject.SetActive(true);
        }
    }

    public void OnCharactorFocusChanged()
    {
        // Returns early when there is no focus or no UICharactorOption, leaving the previous star
        // texts in place.
        if( CharactorFocus.GetCurrentFocus() == null )
        {
            return;
        }

        UICharactorOption option = CharactorFocus.GetCurrentFocus().GetComponent<UICharactorOption>();
        if( option == null )
        {
            return;
        }

        int starCost = ArcadeLevelModeCtrl.GetCostOfCharactor(option.Charactor);

        OwnStarNumber.text = "" + GameGlobalData.StarAmount;

        // A cost of 0 or less shows the no-cost view. Otherwise the price turns red when it
        // exceeds the stars, for example 300 against 250 owned.
        if( starCost>0 )
        {
            CostStarNumber.text = ""+starCost;

            if( starCost > GameGlobalData.StarAmount )
            {
                CostStarNumber.color = Color.red;
            }else
            {
                CostStarNumber.color = Color.white;
            }

            CostInPlay.SetActive(true);
            NoCostInPlay.SetActive(false);
        }else
        {
            CostInPlay.SetActive(false);
            NoCostInPlay.SetActive(true);
        }
    }

	public void Play()
	{
		// Both focuses must have a current option carrying the expected component when Play is
		// called.
		UIIlluminationOption illuminationOption = IlluminationFocus.GetCurrentFocus().GetComponent<UIIlluminationOption>();
		UICharactorOption charactorOption = CharactorFocus.GetCurrentFocus().GetComponent<UICharactorOption>();

        int starCost = ArcadeLevelModeCtrl.GetCostOfCharactor(charactorOption.Charactor);

        // Check can play
        if( starCost > 0 )
        {
            // A shortfall shows an alert for 2.2 seconds and starts nothing. Otherwise the stars
            // are spent before the game starts.
            if (starCost > GameGlobalData.StarAmount)
            {
                UICanvas.Instance.TipAlert.ShowAlertInfo(JsonLocalization.GetLanText("alert_not_enough_star"), 2.2f);
                return;
            }else
            {
                GameGlobalData.CostStars(starCost);
            }
        }

		EndlessLevelModeCtrl.SetNextToGoOptions( EndlessLevelModeCtrl.ESubMode.Arcade, illuminationOption.Illumination, charactorOption.Charactor );
		GamePlayCtrl.Instance.StartGame( GameDef.EGamePlayMode.Endless );
	}

    private void RefreshStarNumberWhenChanged()
    {
        // Comparing the shown text with the current stars acts as a change test, so the view
        // redraws only when they differ.
        if(OwnStarNumber.text != GameGlobalData.StarAmount.ToString())
        {
            OnCharactorFocusChanged();
        }
    }

    public void RefreshADTGift()
    {
        // OnDisable cancels the poll, so this guard only skips a call on a hidden object.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        // The star texts refresh only in the branch where no gift is ready.
        if (ADUtil.IsUsingAD())
        {
            if(ADUtil.Instance.IsGiftReady())
            {
                ADGiftButton.SetActive(true);
            }else
            {
                ADGiftButton.SetActive(false);

                RefreshStarNumberWhenChanged();
            }
        }
    }
}
