using UnityEngine;

/// <summary>
/// Looks up level setups, rewards, pickup tables and wave prefabs among this object's named
/// children, and clones the waves under a given parent.
/// </summary>
public class WaveCategoryList : MonoBehaviour
{
	public WaveCtrl ComputerWaveCtrlTemplate;

	public WaveCategoryList()
	{
	}

	/// <summary>
	/// Hard difficulty reads from a separate "_Hard" child. The setup child must exist, or the
	/// parent lookup is null and the next Find throws. A missing "Level_N" child or component
	/// returns null.
	/// </summary>
	public ArcadeLevelPickConf GetPickConf(int level)
	{
		string name = "ArcadeLevelPickConf";
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			name = "ArcadeLevelPickConf_Hard";
		}

		Transform parent = base.transform.Find(name);
		string name2 = "Level_" + level;
		Transform transform = parent.Find(name2);
		if (transform != null)
		{
			ArcadeLevelPickConf component = transform.GetComponent<ArcadeLevelPickConf>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// Looks under "MilkPickConf" for a "Normal" or "Hard" child. The "MilkPickConf" child must
	/// exist; a missing difficulty child returns null.
	/// </summary>
	public ArcadeLevelPickConf GetMilkPickConf()
	{
		string name = "MilkPickConf";
		Transform parent = base.transform.Find(name);
		string name2 = "Normal";
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			name2 = "Hard";
		}
		Transform transform = parent.Find(name2);
		if (transform != null)
		{
			ArcadeLevelPickConf component = transform.GetComponent<ArcadeLevelPickConf>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// Same lookup rules as GetPickConf, under the reward setup children.
	/// </summary>
	public ArcadeLevelRewardConf GetLevelRewardConf(int level)
	{
		string name = "ArcadeLevelRewardConf";
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			name = "ArcadeLevelRewardConf_Hard";
		}

		Transform parent = base.transform.Find(name);
		string name2 = "Level_" + level;
		Transform transform = parent.Find(name2);
		if (transform != null)
		{
			ArcadeLevelRewardConf component = transform.GetComponent<ArcadeLevelRewardConf>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	/// <summary>
	/// The clone takes the template's name, so it is not named with Unity's "(Clone)" suffix. It is
	/// activated in case the template is kept inactive.
	/// </summary>
	public WaveCtrl GetComputerWaveCtrlFromTemplate(Transform parent)
	{
		GameObject gameObject = Object.Instantiate<GameObject>(ComputerWaveCtrlTemplate.gameObject, parent);
		gameObject.name = ComputerWaveCtrlTemplate.gameObject.name;
		gameObject.SetActive(true);
		WaveCtrl component = gameObject.GetComponent<WaveCtrl>();
		return component;
	}

	/// <summary>
	/// Throws if "BossWaves" or "Boss_" + bossName is missing, because neither lookup is checked
	/// for null.
	/// </summary>
	public WaveCtrl GetBossWaveCtrl(Transform parent, string bossName)
	{
		Debug.Log("boss is Boss_" + bossName);
		Transform transform = base.transform.Find("BossWaves");
		Transform transform2 = transform.Find("Boss_" + bossName);
		GameObject gameObject = Object.Instantiate<GameObject>(transform2.gameObject, parent);
		gameObject.name = transform2.gameObject.name;
		gameObject.SetActive(true);
		WaveCtrl component = gameObject.GetComponent<WaveCtrl>();
		return component;
	}

	/// <summary>
	/// Waves are grouped under children named "level_wave", for example "3_2" for level 3, wave 2.
	/// One child is picked at random.
	/// </summary>
	public WaveCtrl GetRandomWaveCtrlClone(int level, int wave, Transform parent)
	{
		string name = level + "_" + wave;
		Transform transform = base.transform.Find(name);
		if (transform == null)
		{
			Debug.LogError("no dir error!!!" + name);
			return null;
		}
		// The random pick is made first, so it stays in use whenever the dev override below is off
		// or names no existing child.
		int index = RandomUtil.RandomIdx(transform.childCount, false);
		Transform child = transform.GetChild(index);
		if (MonoSingleton<GamePlayCtrl>.Instance.Dev.DevMode == DevCtrl.EDevMode.ArcadeModeDev && !string.IsNullOrEmpty(MonoSingleton<GamePlayCtrl>.Instance.Dev.ArcadeWaveName))
		{
			Transform transform2 = transform.Find(MonoSingleton<GamePlayCtrl>.Instance.Dev.ArcadeWaveName);
			if (transform2 != null)
			{
				child = transform2;
			}
		}
		WaveCtrl component = child.GetComponent<WaveCtrl>();
		if (component == null)
		{
			Debug.LogError("no WaveCtrl component error!!!" + name);
			return null;
		}
		// The clone, not the stored prefab child, is returned. The caller's changes therefore
		// never touch the setups.
		GameObject gameObject = Object.Instantiate<GameObject>(component.gameObject, parent);
		gameObject.name = component.gameObject.name;
		gameObject.SetActive(true);
		WaveCtrl component2 = gameObject.GetComponent<WaveCtrl>();
		return component2;
	}

	/// <summary>
	/// Tutorial waves are fixed, not random. The "ArcadeTutorialLevels" child must exist.
	/// </summary>
	public WaveCtrl GetTutorialWaveCtrlClone(int level, int wave, Transform parent)
	{
		Transform transform = base.transform.Find("ArcadeTutorialLevels");
		string name = level + "_" + wave;
		Transform transform2 = transform.Find(name);
		if (transform2 == null)
		{
			Debug.LogError("no transform error!!!" + name);
			return null;
		}
		GameObject gameObject = Object.Instantiate<GameObject>(transform2.gameObject, parent);
		gameObject.name = transform2.gameObject.name;
		gameObject.SetActive(true);
		WaveCtrl component = gameObject.GetComponent<WaveCtrl>();
		return component;
	}
}
