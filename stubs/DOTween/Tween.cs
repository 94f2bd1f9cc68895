// Stands in for DOTween's tween types (DG.Tweening): Tween, Tweener, Sequence, TweenCallback and the
// Ease, LoopType and RotateMode enums. DOTween.Update steps the running tweens once a frame.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutQuad }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast }

	public abstract class Tween
	{
		internal object target;
		internal float delay, duration;
		internal int loops = 1;                  // -1: forever
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal bool independentUpdate;
		internal TweenCallback onComplete, onUpdate;

		internal bool playing = true, killed, nested, started, done;
		internal float delayElapsed, pos;        // pos: time into the current loop
		internal int completedLoops;

		// Runs the delay, captures the start values, then advances. Returns the time left over
		// once the tween has finished its last loop, or -1 while it goes on.
		internal float Step(float d)
		{
			if (!started)
			{
				delayElapsed += d;
				if (delayElapsed < delay) return -1f;
				d = delayElapsed - delay;
				started = true;
				Startup();
			}
			return Advance(d);
		}

		internal virtual void Startup() { }
		internal abstract float Advance(float d);
		internal abstract void JumpToEnd();

		// Back to before the start, so a looping Sequence runs its tweens (delays included) again.
		internal virtual void Rewind()
		{
			started = done = false;
			delayElapsed = pos = 0f;
			completedLoops = 0;
		}

		internal virtual bool TargetGone()
		{
			return target is UnityEngine.Object o && o == null;
		}

		// A tween of its own is dropped when it ends; one inside a Sequence stays for the next loop.
		internal void Finish()
		{
			done = true;
			if (!nested) { killed = true; DOTween.active.Remove(this); }
			Call(onComplete);
		}

		internal void CompleteInner()
		{
			if (done) return;
			if (!started) { started = true; Startup(); }
			JumpToEnd();
			Finish();
		}

		internal static void Call(TweenCallback cb)
		{
			if (cb == null) return;
			try { cb(); }
			catch (Exception e) { UnityEngine.Debug.LogException(e); }
		}

		public bool IsPlaying() { return !killed && playing; }

		public void Kill(bool complete = false)
		{
			if (killed) return;
			if (complete) Complete();
			killed = true;
			DOTween.active.Remove(this);
		}

		// Jumps to the end values and calls OnComplete.
		public void Complete()
		{
			if (!killed) CompleteInner();
		}

		// A killed tween (a finished one of its own too) is no longer valid and reports 0.
		public float ElapsedPercentage(bool includeLoops = true)
		{
			if (killed) return 0f;
			if (duration <= 0f) return done ? 1f : 0f;
			if (includeLoops && loops > 0) return Math.Min(1f, (completedLoops * duration + pos) / (duration * loops));
			return Math.Min(1f, pos / duration);
		}
	}

	public class Tweener : Tween
	{
		readonly Action startup;
		readonly Action<float> apply;            // takes the eased 0..1 position

		internal Tweener(object target, float duration, Action startup, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.startup = startup;
			this.apply = apply;
		}

		internal override void Startup() { startup(); }

		// t is the time fraction of the current loop; odd Yoyo loops run backwards.
		void Goto(float t)
		{
			if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) t = 1f - t;
			apply(ease == Ease.Linear ? t : t * (2f - t));
		}

		internal override float Advance(float d)
		{
			pos += d;
			if (pos < duration)
			{
				Goto(pos / duration);
				Call(onUpdate);
				return -1f;
			}
			float over = pos - duration;
			Goto(1f);
			completedLoops++;
			Call(onUpdate);
			if (loops >= 0 && completedLoops >= loops)
			{
				pos = duration;
				Finish();
				return over;
			}
			pos = over;                          // the next loop goes on from the next frame
			return -1f;
		}

		internal override void JumpToEnd()
		{
			if (loops > 0) completedLoops = loops - 1;
			Goto(1f);
			completedLoops++;
			pos = duration;
		}
	}

	// Plays its appended tweens one after another; they belong to it and do not run on their own.
	public class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		int idx;

		public Sequence Append(Tween t)
		{
			t.nested = true;
			DOTween.active.Remove(t);
			items.Add(t);
			duration += t.delay + t.duration * Math.Max(t.loops, 1);
			return this;
		}

		internal override float Advance(float d)
		{
			pos += d;
			while (idx < items.Count)
			{
				float left = items[idx].Step(d);
				if (left < 0f) { Call(onUpdate); return -1f; }
				d = left;
				idx++;
			}
			completedLoops++;
			Call(onUpdate);
			if (loops >= 0 && completedLoops >= loops)
			{
				pos = duration;
				Finish();
				return d;
			}
			idx = 0;
			pos = 0f;
			foreach (Tween t in items) t.Rewind();
			return -1f;
		}

		internal override void Rewind()
		{
			base.Rewind();
			idx = 0;
			foreach (Tween t in items) t.Rewind();
		}

		internal override void JumpToEnd()
		{
			for (; idx < items.Count; idx++) items[idx].CompleteInner();
			completedLoops = loops > 0 ? loops : completedLoops + 1;
			pos = duration;
		}

		internal override bool TargetGone()
		{
			foreach (Tween t in items) if (t.TargetGone()) return true;
			return false;
		}
	}
}
