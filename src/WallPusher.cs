/*
 * A wall enemy that shell bullets do not move. Any other hit that does not kill it pushes it up
 * its local Y axis by the bullet's attack divided by 420.
 */
using DG.Tweening;
using UnityEngine;

public class WallPusher : Enemy
{
	private Tweener GoBackTweener;

	protected override void OnHitNotDieDo(Bullet bullet)
	{
		if (bullet.name == "ShellBullet")
		{
			return;
		}
		float pushDistance = bullet.GetAtt();
		pushDistance /= 420f;
		float remainingShare = 0f;
		// An unfinished push is stopped and its remaining share is added on. For example, attack
		// 210 gives 0.5, and if the previous push is 40% done this becomes 0.5 × 1.6 = 0.8.
		if (GoBackTweener != null && GoBackTweener.IsActive())
		{
			remainingShare = 1f - GoBackTweener.ElapsedPercentage();
			GoBackTweener.Kill();
			if (remainingShare > 0f)
			{
				pushDistance = (1f + remainingShare) * pushDistance;
			}
		}
		GoBackTweener = transform.DOLocalMoveY(transform.localPosition.y + pushDistance, 0.1f);
	}
}
