/*
 * Drives a row of two-state markers like a bar. SetInitItems keeps up to maxItemAmount child
 * markers, in child order, and hides the rest; DispItemsByIntValue lights the first val markers.
 */
using UnityEngine;

public class TwoStateItemCtrl : MonoBehaviour {
	public TwoStateItem[] Items;

	public void SetInitItems(Transform parentTrans, int maxItemAmount)
	{
		TwoStateItem[] items = parentTrans.GetComponentsInChildren<TwoStateItem>(true);
		if(maxItemAmount > items.Length)
		{
			maxItemAmount = items.Length;
		}
		
		Items = new TwoStateItem[maxItemAmount];
		for(int i=0; i<items.Length; i++)
		{
			if(i < maxItemAmount)
			{
				Items[i] = items[i];
				items[i].gameObject.SetActive(true);
			}
			else
			{
				items[i].gameObject.SetActive(false);
			}
		}
	}
	
	public void DispItemsByIntValue(int val)
	{
		if(Items == null || Items.Length == 0)
		{
			return;
		}
		
		// For example, five items with val 3 give On, On, On, Off, Off; a val of zero or below
		// leaves every item off.
		int pos = val;
		int cnt = 0;
		for(int i=0; i<Items.Length; i++)
		{
			cnt++;
			if(cnt <= pos)
			{
				Items[i].SetState(TwoStateItem.EState.On);
			}
			else
			{
				Items[i].SetState(TwoStateItem.EState.Off);
			}
		}
	}
}
