/*
 * Runs the card draw in endless mode. CheckAndShowCards asks ShouldShowCard whether enough levels
 * have passed, and if so opens the panel with its card buttons. Picking a button locks every
 * button and grows the chosen one, and only then is a card drawn through GetCardItem. GetCardItem
 * first rolls a category, then picks a weighted item from a list built fresh for that category.
 * OpenCard shows the card, Update reveals the OK button 0.6 s later on unscaled time, and
 * ConfirmCurrent applies the card's effect and closes the panel. The draw counters and the
 * bad-card flag live in the endless level mode, not in this panel.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CardsCtrl : UIPanel
{
    /// <summary>
    /// The card drawn for the current pick. It is set only when the open animation finishes and is
    /// read by OpenCard and ConfirmCurrent, so both need a completed OpenCardAnim first.
    /// </summary>
    private CardItem _usingCardItem;

    public GameObject ChooseArea;

    public GameObject ShowArea;

    public Button[] CardButtons;

    public Image CardIcon;

    public Text CardDesc;

    public GameObject BtnOK;

    /// <summary>
    /// Unscaled time at which the OK button appears; -1 means nothing is pending, and Update
    /// restores -1 after firing so the button is shown once per card.
    /// </summary>
    private float _nextShowOKBtnTime = -1;

    /// <summary>
    /// Pairs a card item with its draw weight. Weights are relative only within the list they are
    /// built into, e.g. 500 against a 1120 total in the full positive list.
    /// </summary>
    public class CardPropDefine
    {
        public CardItem theItem;
        public int Weight;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Runs whenever this panel is disabled, including after a confirmed card, so the
        // level-complete backpack reflects the effect just applied.
        MonoSingleton<UICanvas>.Instance.PanelEndlessLevelComplete.Backpack.RefreshBackpack();
    }

    public void CheckAndShowCards()
    {
        // ShouldShowCard records the current level when it says yes, so calling it again in the
        // same level returns false, because the gap drops to 0.
        if(!ShouldShowCard())
        {
            return;
        }

        this.gameObject.SetActive(true);
        // Resets the buttons from the previous draw: OpenCardAnim left them non-interactable and
        // one scaled to 1, so they return to 0.8 and accept a pick again.
        for (int i = 0; i < CardButtons.Length; i++)
        {
            CardButtons[i].interactable = true;
            CardButtons[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        ChooseArea.SetActive(true);
        ShowArea.SetActive(false);
    }

    public void OpenCardAnim(int btnIdx)
    {
        // Locks all buttons first so a second tap during the 0.6 s grow cannot start another draw.
        for (int i = 0; i < CardButtons.Length; i++)
        {
            CardButtons[i].interactable = false;
        }

        // SetUpdate(true) runs the tween on unscaled time, so it completes even when the time
        // scale is zero. The card is drawn only in OnComplete, so btnIdx decides which button
        // animates, not which card comes out.
        CardButtons[btnIdx].transform.DOScale(1, 0.6f)
            .SetUpdate(true)
            .OnComplete(()=> {
                _usingCardItem = GetCardItem();
                OpenCard();
            });
    }

    public void OpenCard()
    {
        ChooseArea.SetActive(false);
        ShowArea.SetActive(true);

        // Icon and description come from the item after GetCardItem has rerolled it, so the text
        // matches that roll.
        CardIcon.sprite = Resources.Load<Sprite>(_usingCardItem.GetIconPath());
        CardDesc.text = _usingCardItem.GetLocalizedDescribeWithExplanation();

        BtnOK.SetActive(false);
        // Holds the OK button back for 0.6 s of unscaled time, so the delay still passes while
        // gameplay time is stopped; Update does the reveal.
        _nextShowOKBtnTime = Time.unscaledTime + 0.6f;
    }

    void Update()
    {
        // The > 0 test treats -1 as idle; once the time is due, the sentinel is restored before
        // showing so this fires a single time.
        if (_nextShowOKBtnTime > 0 && Time.unscaledTime >= _nextShowOKBtnTime)
        {
            _nextShowOKBtnTime = -1f;
            ShowBtnOK();
        }
    }

    public void ShowBtnOK()
    {
        BtnOK.SetActive(true);
    }

    public void ConfirmCurrent()
    {
        // The effect is applied before the panel closes, so the backpack refresh in OnDisable can
        // show it if ClosePanel disables this object.
        _usingCardItem.RunEffect();

        ClosePanel();
    }

    public bool ShouldShowCard()
    {
        // Counts levels since the last card, e.g. LevelNumber 7 with LastShowCardLevel 4 gives 3.
        // A gap below 2 never shows a card; 2, 3 and 4 show one when RandomIdx(100) draws below
        // 20, 50 and 70; a gap of 5 or more always shows one. If this runs every level, the gap
        // never exceeds five.
        int delayLevelCnt = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber - MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LastShowCardLevel;
        if (delayLevelCnt >= 2)
        {
            bool hasCard = false;
            if(delayLevelCnt == 2)
            {
                if (RandomUtil.RandomIdx(100) < 20)
                {
                    hasCard = true;
                }
            }
            else if (delayLevelCnt == 3)
            {
                if (RandomUtil.RandomIdx(100) < 50)
                {
                    hasCard = true;
                }
            }
            else if (delayLevelCnt == 4)
            {
                if (RandomUtil.RandomIdx(100) < 70)
                {
                    hasCard = true;
                }
            }
            else if(delayLevelCnt >= 5)
            {
                hasCard = true;
            }

            if (hasCard)
            {
                // Recording the level restarts the gap at zero, so the chance climbs again from
                // nothing toward the forced card.
                MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LastShowCardLevel = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber;
            }
            return hasCard;
        }
        return false;
    }

    public CardItem GetCardItem()
    {
        CardItem.ECategory catId = CardItem.ECategory.Positive;
        // Rolls the category: below stepPer is positive, below twice stepPer is neutral, and the
        // rest is negative. With 45, draws 0-44 are positive, 45-89 neutral, and 90 and up
        // negative. While HasGotBadCardThisTime is set the step is 50, which pushes the negative
        // band to draws of 100 and above.
        int rdVal = RandomUtil.RandomIdx(100);
        int stepPer = 45;
        if(MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.HasGotBadCardThisTime)
        {
            stepPer = 50;
        }
        if(rdVal < stepPer)
        {
            catId = CardItem.ECategory.Positive;
        }
        else if(rdVal < stepPer *2)
        {
            catId = CardItem.ECategory.Neutral;
        }
        else
        {
            catId = CardItem.ECategory.Negative;
            // Sets the flag that widens stepPer in later draws; nothing in this class clears it.
            MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.HasGotBadCardThisTime = true;
        }

        List<CardPropDefine> lst = GetCardsSeries(catId);

        // Builds a weight array parallel to the list so the returned index maps straight back to
        // lst. For example, the full positive list sums to 1120, giving CIAddScore 500/1120, about
        // 45 percent.
        int[] arrWeight = new int[lst.Count];
        for(int i = 0; i < lst.Count; i ++)
        {
            arrWeight[i] = lst[i].Weight;
        }
        int idx = RandomUtil.RandomIdxUseWeight(arrWeight);
        lst[idx].theItem.Reroll();
        return lst[idx].theItem;
    }

    public List<CardPropDefine> GetCardsSeries(CardItem.ECategory category)
    {
        // Any category other than Positive or Neutral falls through to the negative list.
        if(category == CardItem.ECategory.Positive)
        {
            return GetPositiveSeries();
        }
        else if(category == CardItem.ECategory.Neutral)
        {
            return GetNeutralSeries();
        }

        return GetNegativeSeries();
    }

    public List<CardPropDefine> GetPositiveSeries()
    {
        // Each call builds fresh item instances, so nothing carries over from a previous draw's
        // list.
        List<CardPropDefine> rtnLst = new List<CardPropDefine>();

        CardPropDefine abilityIt = new CardPropDefine();
        abilityIt.theItem = new CIAbility();
        abilityIt.Weight = 80;
        rtnLst.Add(abilityIt);

        CardPropDefine addScoreIt = new CardPropDefine();
        addScoreIt.theItem = new CIAddScore();
        addScoreIt.Weight = 500;
        rtnLst.Add(addScoreIt);

        CardPropDefine attUpIt = new CardPropDefine();
        attUpIt.theItem = new CIAttUp();
        attUpIt.Weight = 70;
        rtnLst.Add(attUpIt);

        CardPropDefine doublenodmgIt = new CardPropDefine();
        doublenodmgIt.theItem = new CIDoubleNoDMGScore();
        doublenodmgIt.Weight = 100;
        rtnLst.Add(doublenodmgIt);

        CardPropDefine exscorerateIt = new CardPropDefine();
        exscorerateIt.theItem = new CIEXScoreRate();
        exscorerateIt.Weight = 100;
        rtnLst.Add(exscorerateIt);

        CardPropDefine guplvIt = new CardPropDefine();
        guplvIt.theItem = new CIGunLvPlus();
        guplvIt.Weight = 60;
        rtnLst.Add(guplvIt);

        CardPropDefine levelbackIt = new CardPropDefine();
        levelbackIt.theItem = new CILevelBack();
        levelbackIt.Weight = 50;
        rtnLst.Add(levelbackIt);

        CardPropDefine regenHPIt = new CardPropDefine();
        regenHPIt.theItem = new CIRegenHP();
        regenHPIt.Weight = 100;
        rtnLst.Add(regenHPIt);

        CardPropDefine powerUpIt = new CardPropDefine();
        powerUpIt.theItem = new CIPowerUpTemp();
        powerUpIt.Weight = 60;
        rtnLst.Add(powerUpIt);

        // Walks backwards so RemoveAt never shifts an unvisited entry; items whose ShouldPutIn is
        // false are dropped and the rest are rerolled. If every item drops out, the list comes
        // back empty.
        for (int i = rtnLst.Count - 1; i >= 0; i --)
        {
            if(!rtnLst[i].theItem.ShouldPutIn())
            {
                rtnLst.RemoveAt(i);
            }
            else
            {
                rtnLst[i].theItem.Reroll();
            }
        }

        return rtnLst;
    }

    public List<CardPropDefine> GetNeutralSeries()
    {
        List<CardPropDefine> rtnLst = new List<CardPropDefine>();

        CardPropDefine gunIt = new CardPropDefine();
        gunIt.theItem = new CIGun();
        gunIt.Weight = 100;
        rtnLst.Add(gunIt);

        CardPropDefine lessEnemyIt = new CardPropDefine();
        lessEnemyIt.theItem = new CILessEnemy();
        lessEnemyIt.Weight = 100;
        rtnLst.Add(lessEnemyIt);

        CardPropDefine skillIt = new CardPropDefine();
        skillIt.theItem = new CISkill();
        skillIt.Weight = 100;
        rtnLst.Add(skillIt);

        CardPropDefine reverseAimIt = new CardPropDefine();
        reverseAimIt.theItem = new CIReverseAim();
        reverseAimIt.Weight = 100;
        rtnLst.Add(reverseAimIt);

        CardPropDefine moreChestIt = new CardPropDefine();
        moreChestIt.theItem = new CIMoreChest();
        moreChestIt.Weight = 100;
        rtnLst.Add(moreChestIt);

        CardPropDefine glassIt = new CardPropDefine();
        glassIt.theItem = new CIGlassHeart();
        glassIt.Weight = 100;
        rtnLst.Add(glassIt);

        // The six wave cards weigh 20 against 100 for the others. With all twelve present the
        // total is 720, so each wave card comes up in about 2.8 percent of neutral draws and each
        // other card in about 13.9 percent.
        CardPropDefine waveJumperIt = new CardPropDefine();
        waveJumperIt.theItem = new CIWaveJumper();
        waveJumperIt.Weight = 20;
        rtnLst.Add(waveJumperIt);

        CardPropDefine waveWormIt = new CardPropDefine();
        waveWormIt.theItem = new CIWaveWormDisaster();
        waveWormIt.Weight = 20;
        rtnLst.Add(waveWormIt);

        CardPropDefine waveMotherIt = new CardPropDefine();
        waveMotherIt.theItem = new CIWaveMothers();
        waveMotherIt.Weight = 20;
        rtnLst.Add(waveMotherIt);

        CardPropDefine waveRacingIt = new CardPropDefine();
        waveRacingIt.theItem = new CIWaveRacing();
        waveRacingIt.Weight = 20;
        rtnLst.Add(waveRacingIt);

        CardPropDefine waveSmokeIt = new CardPropDefine();
        waveSmokeIt.theItem = new CIWaveSmoke();
        waveSmokeIt.Weight = 20;
        rtnLst.Add(waveSmokeIt);

        CardPropDefine waveUndergroundIt = new CardPropDefine();
        waveUndergroundIt.theItem = new CIWaveUnderground();
        waveUndergroundIt.Weight = 20;
        rtnLst.Add(waveUndergroundIt);

        // Same backwards filter-and-reroll pass as the positive list.
        for (int i = rtnLst.Count - 1; i >= 0; i--)
        {
            if (!rtnLst[i].theItem.ShouldPutIn())
            {
                rtnLst.RemoveAt(i);
            }
            else
            {
                rtnLst[i].theItem.Reroll();
            }
        }

        return rtnLst;
    }

    public List<CardPropDefine> GetNegativeSeries()
    {
        List<CardPropDefine> rtnLst = new List<CardPropDefine>();

        // All eight negative cards weigh 100, so the pick is even among whichever ones pass
        // ShouldPutIn.
        CardPropDefine extraStickIt = new CardPropDefine();
        extraStickIt.theItem = new CIExtraStick();
        extraStickIt.Weight = 100;
        rtnLst.Add(extraStickIt);

        CardPropDefine levelNextIt = new CardPropDefine();
        levelNextIt.theItem = new CILevelNext();
        levelNextIt.Weight = 100;
        rtnLst.Add(levelNextIt);

        CardPropDefine loseGunIt = new CardPropDefine();
        loseGunIt.theItem = new CILoseGun();
        loseGunIt.Weight = 100;
        rtnLst.Add(loseGunIt);

        CardPropDefine loseHPIt = new CardPropDefine();
        loseHPIt.theItem = new CILoseHP();
        loseHPIt.Weight = 100;
        rtnLst.Add(loseHPIt);

        CardPropDefine loseSkillIt = new CardPropDefine();
        loseSkillIt.theItem = new CILoseSkill();
        loseSkillIt.Weight = 100;
        rtnLst.Add(loseSkillIt);

        CardPropDefine moreEnemyIt = new CardPropDefine();
        moreEnemyIt.theItem = new CIMoreEnemy();
        moreEnemyIt.Weight = 100;
        rtnLst.Add(moreEnemyIt);

        CardPropDefine skillForbbidenIt = new CardPropDefine();
        skillForbbidenIt.theItem = new CISkillForbbiden();
        skillForbbidenIt.Weight = 100;
        rtnLst.Add(skillForbbidenIt);

        CardPropDefine timeFasterIt = new CardPropDefine();
        timeFasterIt.theItem = new CITimeFaster();
        timeFasterIt.Weight = 100;
        rtnLst.Add(timeFasterIt);

        for (int i = rtnLst.Count - 1; i >= 0; i--)
        {
            if (!rtnLst[i].theItem.ShouldPutIn())
            {
                rtnLst.RemoveAt(i);
            }
            else
            {
                rtnLst[i].theItem.Reroll();
            }
        }

        return rtnLst;
    }
}
