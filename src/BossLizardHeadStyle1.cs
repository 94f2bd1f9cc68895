/*
 * A head-style component whose StartAct method takes no action.
 */
using UnityEngine;


public class BossLizardHeadStyle1 : MonoBehaviour {
	public void StartAct() {
	}
}
