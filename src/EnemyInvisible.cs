using DG.Tweening;
using UnityEngine;

public class EnemyInvisible : Enemy
{
	Sequence _seq;

	protected override void Start()
	{
		base.Start();
		// Loops forever, fading out for 1.5 s, waiting 0.8 s, then fading in for 1.5 s; only
		// OnDead stops it.
		_seq = DOTween.Sequence();
		_seq.Append(SR.DOFade(0, 1.5f))
					  .Append(SR.DOFade(1, 1.5f).SetDelay(0.8f))
					  .SetLoops(-1);
	}

    public override void OnDead (Bullet bullet)
    {
        base.OnDead(bullet);
        if (_seq != null)
        {
            _seq.Kill();
        }
    }
}
