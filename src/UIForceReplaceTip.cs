#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;
#endif

public class UIForceReplaceTip : UIPanel
{
    public UIItem NewItem;
    public UIItem OldItem;

    public Text AdditionScoreVal;

    public GameObject DelayToShow;
    public float DelayShowSec;
    protected float _toShowDelayTime;

    protected override void OnEnable()
    {
        base.OnEnable();
        UICanvas.Instance.PanelGamePlay.StopAllJoyStick();
        if (DelayToShow != null && DelayShowSec > 0)
        {
            DelayToShow.SetActive(false);
            _toShowDelayTime = Time.realtimeSinceStartup + DelayShowSec;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        UICanvas.Instance.PanelGamePlay.ResumeAllJoyStick();
        if (GamePlayCtrl.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
        {
            if (GamePlayCtrl.Instance.EndlessLevelMode.RuntimeExtra.TimeFaster)
            {
                Time.timeScale = 1.4f;
            }
            else
            {
                Time.timeScale = 1f;
            }
        }
    }



    void Update()
    {
        if (_toShowDelayTime > 0 && _toShowDelayTime <= Time.realtimeSinceStartup)
        {
            DelayShowThing();
            _toShowDelayTime = -1;
        }
    }

    public void DelayShowThing()
    {
        DelayToShow.SetActive(true);
    }

    public void ShowAndDoReplace()
    {
        gameObject.SetActive(true);
        Item theNewItem = GamePlayCtrl.Instance.EndlessLevelMode.NotCalculateThingCtrl.ItemInChest;
        if (theNewItem == null)
        {
            return;
        }

        Item oldItem = null;
        if (typeof(WeaponItem).IsAssignableFrom(theNewItem.GetType()))
        {
            int takeGunSlotIdx = 0;
            if (RandomUtil.RandomBool())
            {
                takeGunSlotIdx = 1;
            }

            if (takeGunSlotIdx == 0)
            {
                ((WeaponItem)theNewItem).SetUpgradeLv(GamePlayCtrl.Instance.Player.GunPackage.Slot0Item.GetUpgradeLv());
                oldItem = GamePlayCtrl.Instance.Player.GunPackage.Slot0Item;
            }
            else
            {
                ((WeaponItem)theNewItem).SetUpgradeLv(GamePlayCtrl.Instance.Player.GunPackage.Slot1Item.GetUpgradeLv());
                oldItem = GamePlayCtrl.Instance.Player.GunPackage.Slot1Item;
            }

            GamePlayCtrl.Instance.Player.GunPackage.TakeOffGun(takeGunSlotIdx);
        }
        else if (typeof(SkillItem).IsAssignableFrom(theNewItem.GetType()))
        {
            int takeSkilSlotIdx = 0;
            if (RandomUtil.RandomBool())
            {
                takeSkilSlotIdx = 1;
            }

            if (takeSkilSlotIdx == 0)
            {
                oldItem = GamePlayCtrl.Instance.Player.SkillPackage.Slot0Item;
            }
            else
            {
                oldItem = GamePlayCtrl.Instance.Player.SkillPackage.Slot1Item;
            }
            GamePlayCtrl.Instance.Player.SkillPackage.TakeOffSkill(takeSkilSlotIdx);
        }

        NewItem.theItem = theNewItem;
        NewItem.RefreshItem();

        OldItem.theItem = oldItem;
        OldItem.RefreshItem();

        theNewItem.RunEffect();

        int additionScore = UnityEngine.Random.Range(5, 12) * 10;
        GamePlayCtrl.Instance.EndlessLevelMode.BonusScoreThisLevel += additionScore;
        GamePlayCtrl.Instance.EndlessLevelMode.ScoreGotInRuntime += additionScore;
        AdditionScoreVal.text = JsonLocalization.GetLanText("score_title_bonus") + " +" + additionScore;

        UICanvas.Instance.PanelGamePlay.RefreshFireAndSwitch();
        UICanvas.Instance.PanelGamePlay.RefreshSkills();
    }
}
