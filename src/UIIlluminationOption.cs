/*
 * Tags a UI choice with the illumination value it selects.
 */
using UnityEngine;

public class UIIlluminationOption : MonoBehaviour {
	public EndlessLevelModeCtrl.EIllumination Illumination;
}
