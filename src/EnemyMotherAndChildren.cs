/*
 * A parent enemy that shows or clones its child enemies and gives each one its own wrap object
 * under the game's enemy parent. Awake hides the children and finds the enclosing wrap. For the
 * Delay style, Awake also schedules a spawn after BornDelay; OnDead spawns for the OnDead style
 * and cancels a pending delayed spawn. SpawnChildrenAndWrap decides how many children to spawn,
 * then either builds a fresh wrap or clones SourceWrap for each one. It places the child at the
 * next spawn point, gives it a new index and sorting order, and moves its local x offset into the
 * wrap's rotation. _seqIdx carries the sequential spawn point from one call to the next.
 */
using System;
using UnityEngine;

public class EnemyMotherAndChildren : Enemy
{
	public Enemy[] Children;

	public Transform[] ChildrenBornDeltaPoints;

	public EnemyWrapBase TheWrap;

	public EnemyWrapBase SourceWrap;

	protected int _seqIdx;

	public EBornStyle BornStyle;

	public bool UseRandomChildren;

	/// <summary>
	/// Awake replaces zero with the full child count when Children is set, so random spawning then
	/// spawns every child.
	/// </summary>
	public int MinRandomChildrenCnt;

	public bool UseCloneChildren;

	public ESpawnPointStyle SpawnPointStyle = ESpawnPointStyle.Seq;

	public float BornDelay = 2f;

	protected override void Awake()
	{
		base.Awake();
		if (this.Children != null)
		{
			for (int i = 0; i < this.Children.Length; i++)
			{
				// Children start hidden and are shown only when spawned.
				this.Children[i].gameObject.SetActive(false);
			}
		}
		if (this.TheWrap == null)
		{
			this.TheWrap = GetComponentInParent<EnemyWrapBase>();
		}
		if (this.Children != null && this.MinRandomChildrenCnt == 0)
		{
			this.MinRandomChildrenCnt = this.Children.Length;
		}
		if (this.BornStyle == EBornStyle.Delay)
		{
			Invoke("SpawnChildrenAndWrapAfterDelay", this.BornDelay);
		}
	}

	/// <summary>
	/// Returns the mother's local position plus one spawn point's local offset; with no spawn
	/// points it returns the mother's local position alone.
	/// </summary>
	public Vector3 GetNextSpawnLocalPosition()
	{
		if (this.ChildrenBornDeltaPoints == null || this.ChildrenBornDeltaPoints.Length == 0)
		{
			return transform.localPosition;
		}
		if (this.SpawnPointStyle == ESpawnPointStyle.Random)
		{
			int pointIdx = RandomUtil.RandomIdx(this.ChildrenBornDeltaPoints.Length, false);
			return transform.localPosition + this.ChildrenBornDeltaPoints[pointIdx].localPosition;
		}
		if (this.SpawnPointStyle == ESpawnPointStyle.Seq)
		{
			Vector3 result = transform.localPosition + this.ChildrenBornDeltaPoints[this._seqIdx].localPosition;
			// Seq cycles round: with 3 points, successive calls use indices 0, 1, 2, 0, and so on.
			this._seqIdx++;
			if (this._seqIdx == this.ChildrenBornDeltaPoints.Length)
			{
				this._seqIdx = 0;
			}
			return result;
		}
		return Vector3.zero;
	}

	public void FixEnemyLocalXPosition(EnemyWrapBase finalWrap)
	{
		// Turns the wrap by the angle FindDegree gives for (y, -x), minus 90 degrees, and zeroes
		// the child's x, so the sideways offset becomes wrap rotation.
		if (finalWrap.TheEnemy.transform.localPosition.x != 0f)
		{
			float z = MiscUtils.FindDegree(finalWrap.TheEnemy.transform.localPosition.y, -finalWrap.TheEnemy.transform.localPosition.x);
			finalWrap.transform.Rotate(new Vector3(0f, 0f, z - 90f));
			finalWrap.TheEnemy.transform.localPosition = new Vector3(0f, finalWrap.TheEnemy.transform.localPosition.y, finalWrap.TheEnemy.transform.localPosition.z);
		}
	}

	public void FixRotaterRel(EnemyWrapBase finalWrap)
	{
		// Only for linear movement: the child's LRotater is pointed at the cloned wrap's own
		// Rotater, if the clone has one.
		if (typeof(LinarMovement).IsInstanceOfType(finalWrap.TheEnemy.BodyMovement))
		{
			LinarMovement linarMovement = (LinarMovement)finalWrap.TheEnemy.BodyMovement;
			Rotater rotater = finalWrap.GetComponent<Rotater>();
			if (rotater != null)
			{
				linarMovement.LRotater = rotater;
			}
		}
	}

	public virtual void SpawnChildrenAndWrapAfterDelay()
	{
		// The delayed spawn is skipped if the mother died first.
		if (this.HasDead())
		{
			return;
		}
		this.SpawnChildrenAndWrap();
	}

	public void SpawnChildrenAndWrap()
	{
		if (this.TheWrap == null)
		{
			this.TheWrap = GetComponentInParent<EnemyWrapBase>();
		}
		if (this.Children != null)
		{
			int spawnCount = this.Children.Length;
			if (this.UseRandomChildren)
			{
				// For example, 5 children with MinRandomChildrenCnt 3 gives optionalCount 2, so
				// spawnCount is 3 plus RandomIdx(2, true). Children are taken in array order, so
				// the later entries are the optional ones.
				int optionalCount = this.Children.Length - this.MinRandomChildrenCnt;
				if (optionalCount > 0)
				{
					int extraCount = RandomUtil.RandomIdx(optionalCount, true);
					spawnCount = this.MinRandomChildrenCnt + extraCount;
				}
			}
			for (int i = 0; i < spawnCount; i++)
			{
				Enemy enemy = this.Children[i];
				if (this.UseCloneChildren)
				{
					// Cloning leaves the prefab child untouched, so the same set can be spawned
					// again on later calls.
					GameObject childClone = UnityEngine.Object.Instantiate<GameObject>(this.Children[i].gameObject, transform.parent);
					enemy = childClone.GetComponent<Enemy>();
				}
				enemy.gameObject.SetActive(true);
				enemy.transform.localPosition = transform.localPosition;
				enemy.AddBulletIdx(this.GetLatestBulletIdx());
				// Without a wrap, the child only gets the mother's local position under its
				// current parent.
				if (this.TheWrap != null)
				{
					if (this.SourceWrap == null)
					{
						// The fresh wrap copies the mother wrap's position, rotation and layer, so
						// the child starts where the mother is and faces the same way.
						GameObject newWrapObject = new GameObject("SpawnWrapBy_" + this.TheWrap.gameObject.name);
						newWrapObject.transform.SetParent(MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform);
						newWrapObject.transform.localPosition = this.TheWrap.transform.localPosition;
						newWrapObject.transform.localRotation = this.TheWrap.transform.localRotation;
						newWrapObject.layer = this.TheWrap.gameObject.layer;
						enemy.transform.SetParent(newWrapObject.transform);
						enemy.transform.localPosition = this.GetNextSpawnLocalPosition();
						enemy.Idx = IdxMgr.GetNextMonsterIdx();
						enemy.SR.sortingOrder = enemy.Idx;
						newWrapObject.AddComponent(typeof(EnemyWrapBase));
						EnemyWrapBase newWrap = newWrapObject.GetComponent<EnemyWrapBase>();
						newWrap.TheEnemy = enemy;
						this.FixEnemyLocalXPosition(newWrap);
						TempMoveCtrl tempMove = enemy.GetComponent<TempMoveCtrl>();
						if (tempMove != null)
						{
							tempMove.StartTempMove();
						}
					}
					else
					{
						GameObject wrapClone = UnityEngine.Object.Instantiate<GameObject>(this.SourceWrap.gameObject, MonoSingleton<GamePlayCtrl>.Instance.EnemyParent.transform);
						// The clone's copied children are destroyed so that only the newly added
						// child belongs to it. Unity defers Destroy to the end of the frame.
						for (int j = wrapClone.transform.childCount - 1; j >= 0; j--)
						{
							UnityEngine.Object.Destroy(wrapClone.transform.GetChild(j).gameObject);
						}
						wrapClone.transform.localPosition = this.TheWrap.transform.localPosition;
						wrapClone.transform.localRotation = this.TheWrap.transform.localRotation;
						wrapClone.SetActive(true);
						enemy.transform.SetParent(wrapClone.transform);
						enemy.transform.localPosition = this.GetNextSpawnLocalPosition();
						enemy.Idx = IdxMgr.GetNextMonsterIdx();
						enemy.SR.sortingOrder = enemy.Idx;
						EnemyWrapBase clonedWrap = wrapClone.GetComponent<EnemyWrapBase>();
						clonedWrap.TheEnemy = enemy;
						clonedWrap.TheEnemy.gameObject.SetActive(true);
						this.FixEnemyLocalXPosition(clonedWrap);
						this.FixRotaterRel(clonedWrap);
						TempMoveCtrl tempMove = enemy.GetComponent<TempMoveCtrl>();
						if (tempMove != null)
						{
							tempMove.StartTempMove();
						}
					}
				}
			}
		}
	}

	public override void OnDead(Bullet bullet)
	{
		base.OnDead(bullet);
		if (this.BornStyle == EBornStyle.OnDead)
		{
			this.SpawnChildrenAndWrap();
		}
		// CancelInvoke drops the pending delayed spawn if the mother dies before BornDelay has
		// passed.
		if (this.BornStyle == EBornStyle.Delay)
		{
			CancelInvoke();
		}
	}

	public enum EBornStyle
	{
		OnDead,
		Continuous,
		Delay,
		OnStart
	}

	public enum ESpawnPointStyle
	{
		Random,
		Seq
	}
}
