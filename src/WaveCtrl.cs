using UnityEngine;

/// <summary>
/// 一波敌人。Clones are active as soon as they are made, so a wave starts only through StartWave.
/// It runs its WaveSteps, starts each WaitOtherStepFinish step once the step before it is done,
/// and finishes when every step has run, no spawner is spawning any more and every enemy is dead.
/// </summary>
public class WaveCtrl : MonoBehaviour
{
	public WaveStep[] Steps;

	/// <summary>
	/// Whether each step has been started: TimeDelay steps by ReadyToRunStep (a pending delay still
	/// shows as an Invoke on the step), waiting steps when RunStep is called here.
	/// </summary>
	protected bool[] _stepStarted;

	public virtual void StartWave()
	{
		_stepStarted = new bool[Steps.Length];
		for (int i = 0; i < Steps.Length; i++)
		{
			Steps[i].ReadyToRunStep();
			_stepStarted[i] = Steps[i].StartStyle == WaveStep.EStartStyle.TimeDelay;
		}
		InvokeRepeating("CheckWaveProgress", 0.1f, 0.1f);
	}

	public void CheckWaveProgress()
	{
		bool allStepsDone = true;
		for (int i = 0; i < Steps.Length; i++)
		{
			if (!_stepStarted[i] && (i == 0 || HasStepDone(i - 1)))
			{
				_stepStarted[i] = true;
				Steps[i].RunStep();
			}
			if (!HasStepDone(i))
			{
				allStepsDone = false;
			}
		}
		if (allStepsDone && MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.HasAllDead() && HasAllDeadInWave())
		{
			OnWaveFinishDo();
		}
	}

	/// <summary>
	/// A spawner that reports finished is done; so is one with nothing left to invoke.
	/// </summary>
	protected bool HasStepDone(int idx)
	{
		if (!_stepStarted[idx] || Steps[idx].IsInvoking("RunStep"))
		{
			return false;
		}
		IEnemySpawner spawner = Steps[idx].GetEnemySpawnerCmplt();
		return spawner.HasFinished() || !((MonoBehaviour)spawner).IsInvoking();
	}

	/// <summary>
	/// Spawners whose PlayRuntimeParent is their own child keep their enemies inside the wave,
	/// outside the EnemyParent.
	/// </summary>
	protected bool HasAllDeadInWave()
	{
		Enemy[] enemies = GetComponentsInChildren<Enemy>();
		for (int i = 0; i < enemies.Length; i++)
		{
			if (!enemies[i].HasDead())
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Stops every Invoke of the wave (its own check and a subclass's repeating ones) and tells the
	/// level it sits under.
	/// </summary>
	public virtual void OnWaveFinishDo()
	{
		CancelInvoke();
		GetComponentInParent<LevelCtrl>().RunNextWave();
	}
}
