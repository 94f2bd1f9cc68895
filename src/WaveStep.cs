/*
 * One timed step of a wave. Awake caches the IEnemySpawner found on the Spawner object, and
 * RunStep activates that object and starts spawning. ReadyToRunStep only schedules TimeDelay
 * steps, running them at once or after Delay seconds. WaitOtherStepFinish steps are not scheduled
 * here.
 */
using UnityEngine;

public class WaveStep : MonoBehaviour
{
	public enum EStartStyle
	{
		TimeDelay,
		WaitOtherStepFinish
	}

	public enum ECircleOffsetType
	{
		Fixed,
		Random,
		Relative
	}

	public EStartStyle StartStyle;
	public float Delay;
	public GameObject Spawner;
	public ECircleOffsetType CircleOffsetType;
	public int MinCircleOffsetValue;
	public int MaxCircleOffsetValue;

	/// <summary>
	/// Set in Awake and returned by GetEnemySpawnerCmplt. It stays null when Spawner or its
	/// component is missing.
	/// </summary>
	protected IEnemySpawner _spawnerCmplt;

	protected void Awake()
	{
		if (Spawner == null)
		{
			Debug.LogError("can not find spawner...");
			return;
		}
		_spawnerCmplt = Spawner.GetComponent<IEnemySpawner>();
		if (_spawnerCmplt == null)
		{
			Debug.LogError("can not find spawner component...");
			return;
		}
	}

	public IEnemySpawner GetEnemySpawnerCmplt()
	{
		return _spawnerCmplt;
	}

	public void ReadyToRunStep()
	{
		if (StartStyle == EStartStyle.TimeDelay)
		{
			if (Delay > 0f)
			{
				// Invoke finds RunStep by its name as a string, so renaming that method breaks
				// only this delayed path.
				Invoke("RunStep", Delay);
			}
			else
			{
				RunStep();
			}
		}
	}

	public void RunStep()
	{
		if (Spawner == null)
		{
			Debug.LogError("spawner is empty can not run step...");
			return;
		}
		// The spawner object is activated before StartSpawn is called on its component.
		Spawner.SetActive(true);
		_spawnerCmplt.StartSpawn();
	}
}
