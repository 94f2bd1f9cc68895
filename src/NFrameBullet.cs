/*
 * Bullet that dies once _leftFrameCount drops below zero. With FrameCount 1, the first Update
 * leaves 0 and the second Update reaches -1 and calls OnDead.
 */
using UnityEngine;

public class NFrameBullet : Bullet {
	protected int _leftFrameCount;
	public int FrameCount = 1;
	protected override void Awake ()
	{
		base.Awake ();
		_leftFrameCount = FrameCount;
	}


	protected override void Update ()
	{
		base.Update ();
		_leftFrameCount --;
		if(_leftFrameCount < 0)
		{
			OnDead();
		}
	}
}
