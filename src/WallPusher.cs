using DG.Tweening;
using UnityEngine;

public class WallPusher : Enemy
{
	private Tweener GoBackTweener;

	/// <summary>
	/// Shell bullets never push the enemy back. Any other hit pushes it up by its attack divided by
	/// 420, over 0.1 seconds.
	/// </summary>
	protected override void OnHitNotDieDo(Bullet bullet)
	{
		if (bullet.name == "ShellBullet")
		{
			return;
		}
		float num = bullet.GetAtt();
		num /= 420f;
		float num2 = 0f;
		if (GoBackTweener != null && GoBackTweener.IsActive())
		{
			num2 = 1f - GoBackTweener.ElapsedPercentage();
			GoBackTweener.Kill();
			if (num2 > 0f)
			{
				// A hit during an unfinished push adds the remaining share. With half the tween
				// left, the push is 1.5 times as far.
				num = (1f + num2) * num;
			}
		}
		GoBackTweener = base.transform.DOLocalMoveY(base.transform.localPosition.y + num, 0.1f);
	}
}
