/*
 * Tags a UI choice with the difficulty value it selects.
 */
using UnityEngine;

public class UIDifficultyOption : MonoBehaviour {
	public ArcadeLevelModeCtrl.EDifficulty Difficulty;

}
