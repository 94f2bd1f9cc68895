/*
 * Rebuilds the icons for the abilities the player has used, cloning the template once per ability
 * with its sprite loaded from Resources, then sizes the frame to the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelAbilityList : MonoBehaviour {
	public GameObject IconTemplate;
	public Transform GirdParent;
	public RectTransform ImageInclude;

	public void RefreshAll()
	{
		foreach(Transform t in GirdParent)
		{
			// Destroy is deferred to the end of the frame, so the old icons are still children
			// while the new ones are added.
			GameObject.Destroy(t.gameObject);
		}

		var usedAbilities = GamePlayCtrl.Instance.Player.GetUsedAbilityLogList();
		for(int i=0; i<usedAbilities.Count; i++)
		{
			string path = usedAbilities[i].GetIconPath();
			AddANewIcon(path);
		}

		// adapt the height
		if(ImageInclude != null)
		{
			// The height starts at 145 and gains 85 per further row of five: 6 to 10 icons give
			// 230, and 16 or more give 400, the largest value.
			float height = 145;
			if(usedAbilities.Count > 5)
			{
				height += 85;
			}
			if(usedAbilities.Count > 10)
			{
				height += 85;
			}
			if(usedAbilities.Count > 15)
			{
				height += 85;
			}
			ImageInclude.sizeDelta = new Vector2(ImageInclude.sizeDelta.x, height);
		}
	}

	public void AddANewIcon(string path)
	{
		GameObject theIcon = GameObject.Instantiate(IconTemplate, GirdParent);
		Image img = theIcon.GetComponent<Image>();
		img.sprite = Resources.Load<Sprite>(path);
		theIcon.SetActive(true);
	}
}
