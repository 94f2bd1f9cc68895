/*
 * Each frame, if the number of children is above Keep, destroys the lowest-index extras; Destroy
 * is deferred to the end of the frame, so GetChild(i) indices stay stable inside the loop.
 */
using UnityEngine;

public class DeadBodyPool : MonoBehaviour {
	public int Keep = 100;

	void Update () {
		if(transform.childCount > Keep)
		{
			int minusCount = transform.childCount - Keep;
			for(int i = 0; i < minusCount; i++)
			{
				Object.Destroy(transform.GetChild(i).gameObject);
			}
		}
	}
}
