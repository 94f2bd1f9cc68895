using UnityEngine;

/// <summary>
/// One level: its Waves run one after another, and when the last has finished OnLevelFinishDo hands
/// the level back to its mode controller. Null entries in Waves are slots no wave was cloned into
/// and are passed over.
/// </summary>
public abstract class LevelCtrl : MonoBehaviour
{
	public WaveCtrl[] Waves;

	/// <summary>
	/// 0-based index of the running wave.
	/// </summary>
	public int CurrentIdx;

	/// <summary>
	/// Subclasses fill Waves first and then call this, which points CurrentIdx at the first wave.
	/// </summary>
	public virtual void PrepareLevel()
	{
		CurrentIdx = GetWaveIdxFrom(0);
	}

	public void StartLevel()
	{
		PrepareLevel();
		DispOnStartLevel();
		RunCurrentWave();
	}

	/// <summary>
	/// Called by the running wave when it has finished.
	/// </summary>
	public void RunNextWave()
	{
		CurrentIdx = GetWaveIdxFrom(CurrentIdx + 1);
		if (CurrentIdx < Waves.Length)
		{
			DispNextWave();
		}
		RunCurrentWave();
	}

	protected int GetWaveIdxFrom(int idx)
	{
		while (idx < Waves.Length && Waves[idx] == null)
		{
			idx++;
		}
		return idx;
	}

	/// <summary>
	/// RunNextWaveOther runs as each wave begins, the first one included (the HP regen chance
	/// "at each wave start").
	/// </summary>
	protected void RunCurrentWave()
	{
		if (CurrentIdx >= Waves.Length)
		{
			OnLevelFinishDo();
			return;
		}
		RunNextWaveOther();
		Waves[CurrentIdx].StartWave();
	}

	public virtual void DispOnStartLevel()
	{
		Debug.Log("level start: " + name + ", waves: " + Waves.Length);
	}

	public virtual void DispNextWave()
	{
		Debug.Log("next wave: " + (CurrentIdx + 1) + "/" + Waves.Length);
	}

	/// <summary>
	/// Nothing more by default; Arcade and Endless levels add their HP regen chance and BGM.
	/// </summary>
	public virtual void RunNextWaveOther()
	{
	}

	public abstract void OnLevelFinishDo();
}
