/*
 * A chest enemy that alternates between walking and attacking. FinishStep counts steps down from
 * StepToAttack; at zero, Attack stops movement and plays the attack animation. DoAttackSpawn
 * spawns children through the base class and plays a fire sound. DoAfterAttack resets the counter
 * and resumes walking.
 */
using UnityEngine;

public class EnemyChest : EnemyMotherAndChildren
{
	public EActState ActState;

	public string AttackSound;

	public int StepToAttack = 2;

	private int _stepToAttackRuntime = 2;

	protected override void Start()
	{
		base.Start();
		this._stepToAttackRuntime = this.StepToAttack;
		this.GoMove();
	}

	public void GoMove()
	{
		this.ActState = EActState.Move;
		this.SAnimator.PlayAnimByName("Move");
		this.BodyMovement.StartMove();
	}

	public void FinishStep()
	{
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("ChestStep", false);
		this._stepToAttackRuntime--;
		// With StepToAttack 2, the second FinishStep reaches 0 and attacks; a StepToAttack of 0 or
		// less attacks on the first step.
		if (this._stepToAttackRuntime <= 0)
		{
			this.Attack();
		}
	}

	public void Attack()
	{
		this.ActState = EActState.Attack;
		this.SAnimator.PlayAnimByName("Attack");
		this.BodyMovement.StopMove();
	}

	public void DoAttackSpawn()
	{
		this.SpawnChildrenAndWrap();
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("ChestFire", false);
	}

	public void DoAfterAttack()
	{
		this._stepToAttackRuntime = this.StepToAttack;
		this.GoMove();
	}

	public override void OnDead(Bullet bullet)
	{
		base.OnDead(bullet);
		CancelInvoke();
		// In Endless mode, a shared chest item effect is moved to the death spot and shown.
		if (MonoSingleton<GamePlayCtrl>.Instance.GamePlayMode == GameDef.EGamePlayMode.Endless)
		{
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.ChestItemEffect.transform.position = transform.position;
			MonoSingleton<GamePlayCtrl>.Instance.EndlessLevelMode.NotCalculateThingCtrl.ChestItemEffect.gameObject.SetActive(true);
		}
		MonoSingleton<GamePlayCtrl>.Instance.SoundEffectOM.PlayCommonSoundEffect("ChestDead", false);
	}

	public enum EActState
	{
		Move,
		Attack
	}
}
