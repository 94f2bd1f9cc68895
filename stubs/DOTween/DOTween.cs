// Stands in for DOTween's static DOTween class: Sequence(), TweensByTarget, and the per-frame
// Update and Clear hooks that the engine stand-in calls.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public static class DOTween
	{
		internal static readonly List<Tween> active = new List<Tween>();

		internal static T Add<T>(T t) where T : Tween
		{
			active.Add(t);
			return t;
		}

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		// null when no tween of that target is left.
		public static List<Tween> TweensByTarget(object target, bool playingOnly)
		{
			List<Tween> list = null;
			foreach (Tween t in active)
			{
				if (t.killed || !ReferenceEquals(t.target, target) || (playingOnly && !t.playing)) continue;
				if (list == null) list = new List<Tween>();
				list.Add(t);
			}
			return list;
		}

		internal static int KillByTarget(object target, bool complete)
		{
			int n = 0;
			foreach (Tween t in active.ToArray())
			{
				if (!t.killed && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
			}
			return n;
		}

		// Once a frame, after the scripts' Update. Tweens made during this frame start on the next call.
		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween t in active.ToArray())
			{
				if (t.killed || !t.playing) continue;
				if (t.TargetGone()) { t.Kill(); continue; }
				try { t.Step(t.independentUpdate ? unscaledDeltaTime : deltaTime); }
				catch (Exception e) { UnityEngine.Debug.LogException(e); t.Kill(); }
			}
		}

		internal static void Clear()
		{
			foreach (Tween t in active) t.killed = true;
			active.Clear();
		}
	}
}
