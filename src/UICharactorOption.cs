/*
 * Tags a UI choice with the character value it selects.
 */
using UnityEngine;

public class UICharactorOption : MonoBehaviour {
	public ArcadeLevelModeCtrl.ECharactor Charactor;
}
