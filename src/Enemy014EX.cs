/*
 * At start the enemy's rotater spins in a random direction, then StopRotate halts it after a
 * random time between RTDurationMin and RTDurationMax.
 */
using System;
using UnityEngine;

public class Enemy014EX : Enemy
{
	public Rotater RT;

	public float RTDurationMin = 0.3f;

	public float RTDurationMax = 0.5f;

	protected override void Start()
	{
		base.Start();
		if (RandomUtil.RandomBool())
		{
			this.RT.Speed = -1f * this.RT.Speed;
		}
		this.RT.State = Rotater.EState.Running;
		Invoke("StopRotate", UnityEngine.Random.Range(this.RTDurationMin, this.RTDurationMax));
	}

	public void StopRotate()
	{
		this.RT.State = Rotater.EState.Idle;
		this.RT.Speed = 0f;
	}
}
