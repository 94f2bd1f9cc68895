#if UNITY_5_3_OR_NEWER
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
#endif

public class UIItemChooseTabCtrl : UITabCtrl {
	public Text TxtItemTitle;
	public Text TxtUnlockInfo;
	public Text TxtDescribe;
	public Button BtnConfirm;

	protected override void Start(){
		CleanDesc ();
	}

	public void CleanDesc(){
		TxtItemTitle.text = string.Empty;
		TxtDescribe.text = string.Empty;
		TxtUnlockInfo.text = string.Empty;
	}

	public void DispItemInfo(UIItem item){
		TxtItemTitle.text = item.theItem.GetLocalizedName ();
		TxtDescribe.text = item.theItem.GetLocalizedDescribeWithExplanation ();
		TxtUnlockInfo.text = string.Empty;
	}

    public override void OnHeadSelectedDo(UITabHead tabHead)
    {
        UIItem uiItem = (UIItem)tabHead;
        DispItemInfo(uiItem);
    }
}
