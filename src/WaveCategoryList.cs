/*
 * Finds level settings and wave templates by child name under this object, and clones waves into a
 * parent the caller supplies. The settings lookups choose a normal or Hard child from the current
 * difficulty, and return null when the child or the component is missing. The wave getters
 * instantiate a template, copy its name so the clone lacks Unity's "(Clone)" suffix, activate the
 * clone and return its WaveCtrl.
 */
using UnityEngine;

public class WaveCategoryList : MonoBehaviour
{
	public WaveCtrl ComputerWaveCtrlTemplate;

	public WaveCategoryList()
	{
	}

	/// <summary>
	/// Looks up, for example on Hard level 3, the path ArcadeLevelPickConf_Hard/Level_3.
	/// </summary>
	public ArcadeLevelPickConf GetPickConf(int level)
	{
		string rootName = "ArcadeLevelPickConf";
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			rootName = "ArcadeLevelPickConf_Hard";
		}

		Transform parent = transform.Find(rootName);
		string levelName = "Level_" + level;
		Transform levelTransform = parent.Find(levelName);
		if (levelTransform != null)
		{
			ArcadeLevelPickConf pickConf = levelTransform.GetComponent<ArcadeLevelPickConf>();
			if (pickConf != null)
			{
				return pickConf;
			}
		}
		return null;
	}

	/// <summary>
	/// The Milk settings depend only on difficulty, not level: MilkPickConf/Normal or
	/// MilkPickConf/Hard.
	/// </summary>
	public ArcadeLevelPickConf GetMilkPickConf()
	{
		string rootName = "MilkPickConf";
		Transform parent = transform.Find(rootName);
		string difficultyName = "Normal";
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			difficultyName = "Hard";
		}
		Transform difficultyTransform = parent.Find(difficultyName);
		if (difficultyTransform != null)
		{
			ArcadeLevelPickConf pickConf = difficultyTransform.GetComponent<ArcadeLevelPickConf>();
			if (pickConf != null)
			{
				return pickConf;
			}
		}
		return null;
	}

	/// <summary>
	/// Same lookup as GetPickConf under ArcadeLevelRewardConf or ArcadeLevelRewardConf_Hard.
	/// </summary>
	public ArcadeLevelRewardConf GetLevelRewardConf(int level)
	{
		string rootName = "ArcadeLevelRewardConf";
		if (MonoSingleton<GamePlayCtrl>.Instance.ArcadeLevelMode.Difficulty == ArcadeLevelModeCtrl.EDifficulty.Hard)
		{
			rootName = "ArcadeLevelRewardConf_Hard";
		}

		Transform parent = transform.Find(rootName);
		string levelName = "Level_" + level;
		Transform levelTransform = parent.Find(levelName);
		if (levelTransform != null)
		{
			ArcadeLevelRewardConf rewardConf = levelTransform.GetComponent<ArcadeLevelRewardConf>();
			if (rewardConf != null)
			{
				return rewardConf;
			}
		}
		return null;
	}

	/// <summary>
	/// Clones ComputerWaveCtrlTemplate and activates the clone explicitly, so the template's own
	/// active state does not matter.
	/// </summary>
	public WaveCtrl GetComputerWaveCtrlFromTemplate(Transform parent)
	{
		GameObject clone = Object.Instantiate<GameObject>(ComputerWaveCtrlTemplate.gameObject, parent);
		clone.name = ComputerWaveCtrlTemplate.gameObject.name;
		clone.SetActive(true);
		return clone.GetComponent<WaveCtrl>();
	}

	/// <summary>
	/// Clones the child named Boss_ followed by bossName from the BossWaves folder.
	/// </summary>
	public WaveCtrl GetBossWaveCtrl(Transform parent, string bossName)
	{
		Debug.Log("boss is Boss_" + bossName);
		Transform bossWaves = transform.Find("BossWaves");
		Transform bossTemplate = bossWaves.Find("Boss_" + bossName);
		GameObject clone = Object.Instantiate<GameObject>(bossTemplate.gameObject, parent);
		clone.name = bossTemplate.gameObject.name;
		clone.SetActive(true);
		return clone.GetComponent<WaveCtrl>();
	}

	/// <summary>
	/// Picks a random child of the folder named level_wave, for example 2_3. In ArcadeModeDev, when
	/// a wave name is set, a child with that name replaces the random pick if it exists. Returns
	/// null and logs an error when the folder or the WaveCtrl is missing.
	/// </summary>
	public WaveCtrl GetRandomWaveCtrlClone(int level, int wave, Transform parent)
	{
		string dirName = level + "_" + wave;
		Transform waveDir = transform.Find(dirName);
		if (waveDir == null)
		{
			Debug.LogError("no dir error!!!" + dirName);
			return null;
		}
		int index = RandomUtil.RandomIdx(waveDir.childCount, false);
		Transform child = waveDir.GetChild(index);
		if (MonoSingleton<GamePlayCtrl>.Instance.Dev.DevMode == DevCtrl.EDevMode.ArcadeModeDev && !string.IsNullOrEmpty(MonoSingleton<GamePlayCtrl>.Instance.Dev.ArcadeWaveName))
		{
			Transform devWave = waveDir.Find(MonoSingleton<GamePlayCtrl>.Instance.Dev.ArcadeWaveName);
			if (devWave != null)
			{
				child = devWave;
			}
		}
		WaveCtrl template = child.GetComponent<WaveCtrl>();
		if (template == null)
		{
			Debug.LogError("no WaveCtrl component error!!!" + dirName);
			return null;
		}
		GameObject clone = Object.Instantiate<GameObject>(template.gameObject, parent);
		clone.name = template.gameObject.name;
		clone.SetActive(true);
		return clone.GetComponent<WaveCtrl>();
	}

	/// <summary>
	/// Tutorial waves are fixed: the child level_wave under ArcadeTutorialLevels, with no random
	/// choice.
	/// </summary>
	public WaveCtrl GetTutorialWaveCtrlClone(int level, int wave, Transform parent)
	{
		Transform tutorialLevels = transform.Find("ArcadeTutorialLevels");
		string waveName = level + "_" + wave;
		Transform waveTemplate = tutorialLevels.Find(waveName);
		if (waveTemplate == null)
		{
			Debug.LogError("no transform error!!!" + waveName);
			return null;
		}
		GameObject clone = Object.Instantiate<GameObject>(waveTemplate.gameObject, parent);
		clone.name = waveTemplate.gameObject.name;
		clone.SetActive(true);
		return clone.GetComponent<WaveCtrl>();
	}
}
