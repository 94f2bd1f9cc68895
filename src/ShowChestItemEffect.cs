/*
 * Shows the item from the last chest, read from the controller's ItemInChest. On enable it loads
 * the icon, picks the gun or skill background and tint, and floats up 1 unit over 0.7 s. After 1.6
 * s it applies the item if the matching package has a free slot, or shows the force-replace tip if
 * not, then deactivates itself.
 */
using UnityEngine;
using DG.Tweening;

public class ShowChestItemEffect : MonoBehaviour
{
    public SpriteRenderer BGGun;
    public SpriteRenderer BGSkill;
    public SpriteRenderer Icon;

    public void OnEnable()
    {
        Item item = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.ItemInChest;
        if (item == null)
        {
            // With no item it returns before scheduling, so the object stays active with no tween.
            return;
        }
        Icon.sprite = Resources.Load<Sprite>(item.GetIconPath());
        // IsAssignableFrom also accepts subclasses of WeaponItem. An item of neither type keeps
        // the current backgrounds but still floats up.
        if (typeof(WeaponItem).IsAssignableFrom(item.GetType()) == true)
        {
            BGGun.gameObject.SetActive(true);
            BGSkill.gameObject.SetActive(false);
            Icon.color = new Color(0.96f, 0.576f, 0.333f);
        }
        else if (typeof(SkillItem).IsAssignableFrom(item.GetType()) == true)
        {
            BGGun.gameObject.SetActive(false);
            BGSkill.gameObject.SetActive(true);
            Icon.color = new Color(0.321f, 0.78f, 0.96f);
        }
        // The target is computed from the current local y, so each show rises 1 unit from wherever
        // the object is.
        transform.DOLocalMoveY(transform.localPosition.y + 1.0f, 0.7f);
        Invoke("RunEffectAndHideMe", 1.6f);
    }

    public void RunEffectAndHideMe()
    {
        Item item = MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.ItemInChest;
        if (item == null)
        {
            return;
        }
        if (typeof(WeaponItem).IsAssignableFrom(item.GetType()) == true)
        {
            // A negative slot index means the package has no free slot. The item is then not
            // applied, and only the tip appears.
            if (MonoSingleton<GamePlayCtrl>.Instance.Player.GunPackage.GetFreeSlotIdx() < 0)
            {
                MonoSingleton<UICanvas>.Instance.ShowForceReplaceTip();
            }
            else
            {
                item.RunEffect();
                MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshFireAndSwitch();
            }
        }
        else if (typeof(SkillItem).IsAssignableFrom(item.GetType()) == true)
        {
            if (MonoSingleton<GamePlayCtrl>.Instance.Player.SkillPackage.GetFreeSlotIdx() < 0)
            {
                MonoSingleton<UICanvas>.Instance.ShowForceReplaceTip();
            }
            else
            {
                item.RunEffect();
                MonoSingleton<UICanvas>.Instance.PanelGamePlay.RefreshSkills();
            }
        }
        // This runs for any non-null item, whether it was applied, refused, or of neither type.
        gameObject.SetActive(false);
    }
}
