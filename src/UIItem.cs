#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;
#endif
public class UIItem : UITabHead {
    public GameObject LockDisp;
	public Item theItem;
	public Image ImgIcon;
	public Image ImgBGGun;
	public Image ImgBGSkill;
	public Image ImgBGAbility;

	public bool NeedShowName;
	public Text NameText;
	public Text GunUpgradeLv;

	public void Start(){
		RefreshItem ();
	}

	public void RefreshItem(){
		ImgIcon.sprite = Resources.Load <Sprite>(theItem.GetIconPath());
		if (typeof(WeaponItem).IsAssignableFrom(theItem.GetType())) {
			ImgBGGun.gameObject.SetActive (true);
			ImgBGSkill.gameObject.SetActive (false);
			ImgBGAbility.gameObject.SetActive (false);

			GunUpgradeLv.gameObject.SetActive (true);
			WeaponItem wi = (WeaponItem)theItem;
			if (wi.GetUpgradeLv () > 0) {
				GunUpgradeLv.text = "+" + wi.GetUpgradeLv ();
			} else {
				GunUpgradeLv.text = string.Empty;
			}

			if (NameText != null) {
				NameText.color = new Color (0.878f, 0.662f, 0.118f);
			}
			ImgIcon.color = new Color (0.96f, 0.576f, 0.333f);

		} else if (typeof(SkillItem).IsAssignableFrom(theItem.GetType())) {
			ImgBGGun.gameObject.SetActive (false);
			ImgBGSkill.gameObject.SetActive (true);
			ImgBGAbility.gameObject.SetActive (false);

			GunUpgradeLv.gameObject.SetActive (false);

			if (NameText != null) {
				NameText.color = new Color (0.118f, 0.870f, 0.878f);
			}
			ImgIcon.color = new Color (0.321f, 0.78f, 0.96f);
		
		} else if (typeof(AbilityItem).IsAssignableFrom(theItem.GetType())) {
			ImgBGGun.gameObject.SetActive (false);
			ImgBGSkill.gameObject.SetActive (false);
			ImgBGAbility.gameObject.SetActive (true);

			GunUpgradeLv.gameObject.SetActive (false);

			if (NameText != null) {
				NameText.color = new Color (0.888f, 0.118f, 0.878f);
			}
			ImgIcon.color = new Color (0.855f, 0.498f, 0.784f);
		}
        RefreshLock();
		if (NeedShowName) {
            if (NameText != null)
            {
                NameText.gameObject.SetActive(true);
                NameText.text = theItem.GetLocalizedName();
            }
		} else {
            if (NameText != null)
            {
                NameText.gameObject.SetActive(false);
            }
		}
	}

    public void RefreshLock()
    {
        if (LockDisp != null)
        {
            LockDisp.gameObject.SetActive(false);
        }
    }

    public override void RunTabEffect()
    {
    }

    public override void RunTabSelectAgainEffect()
    {
    }

	public void UseItem(){
		theItem.RunEffect ();
	}
}
