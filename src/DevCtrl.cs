/*
 * Holds developer settings for starting a game in a chosen mode, difficulty, level and wave, and
 * applies developer gear and abilities given by name. GetDevInitThings and GetDevInitAbilities
 * turn each configured name into an item through the static lookups and run its effect. Each
 * lookup creates an instance of the named type by reflection over the executing assembly, and logs
 * an error and returns null when that throws.
 */
using UnityEngine;
using System.Reflection;
using DG.Tweening;

public class DevCtrl : MonoBehaviour
{
	public enum EDevMode
	{
		NoDev,
		WaveDev,
		ArcadeModeDev,
		MissionModeDev
	}
	public EDevMode DevMode = EDevMode.NoDev;
	
	public string[] DevAbilities;

	// arcade mode
	public ArcadeLevelModeCtrl.EDifficulty Difficulty;
	public bool UseDevEquipments = true;
	public string DevGun0Name = string.Empty;
	public string DevGun1Name = string.Empty;
	public string DevSkill0Name = string.Empty;
	public string DevSkill1Name = string.Empty;
	public bool UseDevAbilities = true;
	public bool LastLevelArcadeItemChoose = false;
	public int ArcadeStartLevel = 1;
	public int ArcadeStartWave = 1;
	public string ArcadeWaveName = string.Empty;
	
	// mission mode
	public int MissionNo = 1;

	public void GetDevInitThings()
	{
		// An empty name skips that slot, and so does a name that resolves to no item of the kind
		// (null).
		if (!string.IsNullOrEmpty (DevGun0Name)) {
			var wpi = GetWeaponItemByNameString (DevGun0Name);
			if (wpi != null) {
				wpi.RunEffect ();
			}
		}

		if (!string.IsNullOrEmpty (DevGun1Name)) {
			var wpi = GetWeaponItemByNameString (DevGun1Name);
			if (wpi != null) {
				wpi.RunEffect ();
			}
		}

		if (!string.IsNullOrEmpty (DevSkill0Name)) {
			var si = GetSkillItemByNameString(DevSkill0Name);
			if (si != null) {
				si.RunEffect();
			}
		}

		if (!string.IsNullOrEmpty (DevSkill1Name)) {
			var si = GetSkillItemByNameString(DevSkill1Name);
			if (si != null) {
				si.RunEffect();
			}
		}
	}

	public void GetDevInitAbilities()
	{
		// DevAbilities must not be null here; empty entries are skipped, and the other names are
		// looked up and applied in array order.
		for (int i = 0; i < DevAbilities.Length; i++)
		{
			if (string.IsNullOrEmpty(DevAbilities[i]))
				continue;

			var ai = GetAbilityItemByNameString(DevAbilities[i]);
			if (ai != null)
				ai.RunEffect();
		}
	}

	public static WeaponItem GetWeaponItemByNameString(string name)
	{
		try
		{
			string className = name;
			// The name must be the full type name, namespace included, and the type needs a public
			// parameterless constructor. An unknown name makes CreateInstance return null, which
			// the cast passes through. A type that is not a WeaponItem throws on the cast and ends
			// in the catch.
			return (WeaponItem)Assembly.GetExecutingAssembly().CreateInstance(className);
		}
		catch
		{
			Debug.LogError("can not get item");
			return null;
		}
	}

	public static SkillItem GetSkillItemByNameString(string name)
	{
		try
		{
			string className = name;
			return (SkillItem)Assembly.GetExecutingAssembly().CreateInstance(className);
		}
		catch
		{
			Debug.LogError("can not get item");
			return null;
		}
	}

	public static AbilityItem GetAbilityItemByNameString(string name)
	{
		try
		{
			string className = name;
			return (AbilityItem)Assembly.GetExecutingAssembly().CreateInstance(className);
		}
		catch
		{
			Debug.LogError("can not get AbilityItem by name:"+name);
			return null;
		}
	}
}
