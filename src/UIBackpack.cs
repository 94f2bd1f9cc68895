/*
 * Fills a status panel from the player's state: the level number (endless or arcade, by
 * IsForEndless), an HP readout that pulses when low, icons for both gun slots and both skill
 * slots, and the ability list. LevelNoTxt, HpDispTxt and AbilityList may be left unassigned and
 * are skipped; the four icon images are used without checks. RefreshBackpack can be called from
 * outside, and with RefreshOnEnable it also runs on Start and OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBackpack : MonoBehaviour
{
    public Text LevelNoTxt;
    public Text HpDispTxt;
    public UIPanelAbilityList AbilityList;

    public Image GunIcon0;
    public Image GunIcon1;
    public Image SkillIcon0;
    public Image SkillIcon1;

    /// <summary>
    /// When set, the first activation refreshes twice, since OnEnable runs before Start.
    /// </summary>
    public bool RefreshOnEnable = false;

    /// <summary>
    /// The looping HP colour pulse, kept so a refresh can tell whether one is already playing.
    /// </summary>
    private Tweener HPTwenner;

    public bool IsForEndless = false;

    // Use this for initialization
    public void Start()
    {
        if (RefreshOnEnable)
        {
            RefreshBackpack();
        }
    }

    public void OnEnable()
    {
        if (RefreshOnEnable)
        {
            RefreshBackpack();
        }
    }

    public void RefreshBackpack()
    {
        if(LevelNoTxt != null)
        {
            if(IsForEndless)
            {
                LevelNoTxt.text = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.LevelNumber + string.Empty;
            }
            else
            {
                LevelNoTxt.text = MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.LevelNumber + string.Empty;
            }
        }

        if (HpDispTxt != null)
        {
            HpDispTxt.text = MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP + "/" + MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP;

            // Low HP means 2 or less with a maximum above 2: 2/5 pulses, 2/2 does not.
            if (MonoSingleton<GamePlayCtrl>.Instance.Player.CurrentHP <= 2 && MonoSingleton<GamePlayCtrl>.Instance.Player.MaxHP > 2)
            {
                // A new pulse starts only when none is playing, so repeated refreshes don't stack
                // tweens. It yoyos forever, 0.3 s per half, on unscaled time.
                if (HPTwenner == null || !HPTwenner.IsPlaying())
                {
                    HpDispTxt.color = new Color(0.768f, 0.867f, 0.999f);

                    HPTwenner = HpDispTxt.DOColor(new Color(0.623f, 0.100f, 0f), 0.3f)
                        .SetUpdate(true)
                        .SetLoops(-1, LoopType.Yoyo);
                }
            }
            else
            {
                // Leaving low HP pauses the pulse and restores the normal colour.
                if (HPTwenner != null)
                {
                    HPTwenner.Pause();
                }
                HpDispTxt.color = new Color(0.768f, 0.867f, 0.999f);
            }
        }

        WeaponItem item0 = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot0Item;
        // An empty slot hides its icon rather than keep an old sprite.
        if(item0 != null)
        {
            GunIcon0.sprite = Resources.Load<Sprite>(item0.GetIconPath());
            GunIcon0.gameObject.SetActive(true);
        }
        else
        {
            GunIcon0.gameObject.SetActive(false);
        }

        WeaponItem item1 = MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.Slot1Item;
        if (item1 != null)
        {
            GunIcon1.sprite = Resources.Load<Sprite>(item1.GetIconPath());
            GunIcon1.gameObject.SetActive(true);
        }
        else
        {
            GunIcon1.gameObject.SetActive(false);
        }

        SkillItem skillItem0 = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot0Item;
        if (skillItem0 != null)
        {
            SkillIcon0.sprite = Resources.Load<Sprite>(skillItem0.GetIconPath());
            SkillIcon0.gameObject.SetActive(true);
        }
        else
        {
            SkillIcon0.gameObject.SetActive(false);
        }

        SkillItem skillItem1 = MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.Slot1Item;
        if (skillItem1 != null)
        {
            SkillIcon1.sprite = Resources.Load<Sprite>(skillItem1.GetIconPath());
            SkillIcon1.gameObject.SetActive(true);
        }
        else
        {
            SkillIcon1.gameObject.SetActive(false);
        }

        if (AbilityList != null)
        {
            AbilityList.RefreshAll();
        }
    }
}
