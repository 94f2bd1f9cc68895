// Stands in for DOTween's settings and control extensions on tweens (OnComplete, SetLoops, Pause, ...).
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		// -1 (any negative) loops forever; 0 counts as 1.
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loopType = loopType;
			return t.SetLoops(loops);
		}
	}

	public static class TweenExtensions
	{
		public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
		public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
		// false once the tween is killed, as a finished tween of its own is
		public static bool IsActive(this Tween t) { return !t.killed; }
	}
}
