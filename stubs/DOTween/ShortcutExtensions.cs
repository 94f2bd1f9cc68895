// Stands in for DOTween's shortcut extensions (DOLocalMoveY, DOFade, DOShakePosition, DOKill, ...):
// each makes a tween on the component it is called on, which is the tween's target.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static readonly System.Random shakeRandom = new System.Random();

		// The start value is read when the tween starts (after its delay).
		static Tweener To<V>(object target, Func<V> get, Action<V> set, V end, float duration, Func<V, V, float, V> lerp)
		{
			V start = default(V);
			return DOTween.Add(new Tweener(target, duration, () => start = get(), p => set(lerp(start, end, p))));
		}

		static float F(float a, float b, float p) { return a + (b - a) * p; }
		static Vector2 V2(Vector2 a, Vector2 b, float p) { return a + (b - a) * p; }
		static Vector3 V3(Vector3 a, Vector3 b, float p) { return a + (b - a) * p; }
		static Color C(Color a, Color b, float p) { return new Color(F(a.r, b.r, p), F(a.g, b.g, p), F(a.b, b.b, p), F(a.a, b.a, p)); }

		// RotateMode.Fast: each angle takes the short way round.
		static float Angle(float a, float b, float p)
		{
			float d = (b - a) % 360f;
			if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
			return a + d * p;
		}
		static Vector3 Euler(Vector3 a, Vector3 b, float p) { return new Vector3(Angle(a.x, b.x, p), Angle(a.y, b.y, p), Angle(a.z, b.z, p)); }

		// Transform
		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
		{
			return To(t, () => t.localPosition.x, x => { Vector3 v = t.localPosition; v.x = x; t.localPosition = v; }, endValue, duration, F);
		}

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			return To(t, () => t.localPosition.y, y => { Vector3 v = t.localPosition; v.y = snapping ? (float)Math.Round(y) : y; t.localPosition = v; }, endValue, duration, F);
		}

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.position, v => t.position = v, endValue, duration, V3);
		}

		public static Tweener DOMoveY(this Transform t, float endValue, float duration)
		{
			return To(t, () => t.position.y, y => { Vector3 v = t.position; v.y = y; t.position = v; }, endValue, duration, F);
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, Euler);
		}

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return To(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, Euler);
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return To(t, () => t.localScale, v => t.localScale = v, endValue, duration, V3);
		}

		public static Tweener DOScale(this Transform t, float endValue, float duration)
		{
			return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		// RectTransform
		public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
		{
			return To(t, () => t.anchoredPosition.x, x => { Vector2 v = t.anchoredPosition; v.x = x; t.anchoredPosition = v; }, endValue, duration, F);
		}

		public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration)
		{
			return To(t, () => t.anchoredPosition.y, y => { Vector2 v = t.anchoredPosition; v.y = y; t.anchoredPosition = v; }, endValue, duration, F);
		}

		// Rigidbody2D: moves the body's transform (z kept).
		public static Tweener DOMove(this Rigidbody2D rb, Vector2 endValue, float duration)
		{
			// This stub sets the transform's position directly, whereas DOTween moves a
			// Rigidbody2D through its MovePosition.
			return To(rb, () => (Vector2)rb.transform.position, v => rb.transform.position = new Vector3(v.x, v.y, rb.transform.position.z), endValue, duration, V2);
		}

		// Camera: the camera's position jumps to random offsets around its start (in x and y), which
		// shrink over time when fadeOut is set; at the end it is back at the start.
		public static Tweener DOShakePosition(this Camera cam, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			// This stub ignores vibrato and randomness and picks a new offset on every frame,
			// whereas DOTween uses vibrato to set how many times the camera shakes.
			Vector3 start = default(Vector3);
			Tweener tw = DOTween.Add(new Tweener(cam, duration, () => start = cam.transform.position, p =>
			{
				if (p >= 1f) { cam.transform.position = start; return; }
				double angle = shakeRandom.NextDouble() * Math.PI * 2;
				float r = strength * (fadeOut ? 1f - p : 1f) * (float)shakeRandom.NextDouble();
				cam.transform.position = start + new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), 0f);
			}));
			tw.ease = Ease.Linear;
			return tw;
		}

		// SpriteRenderer
		public static Tweener DOFade(this SpriteRenderer sr, float endValue, float duration)
		{
			return To(sr, () => sr.color.a, a => { Color c = sr.color; c.a = a; sr.color = c; }, endValue, duration, F);
		}

		public static Tweener DOColor(this SpriteRenderer sr, Color endValue, float duration)
		{
			return To(sr, () => sr.color, c => sr.color = c, endValue, duration, C);
		}

		// UI
		public static Tweener DOFade(this Image img, float endValue, float duration)
		{
			return To(img, () => img.color.a, a => { Color c = img.color; c.a = a; img.color = c; }, endValue, duration, F);
		}

		public static Tweener DOFade(this Text txt, float endValue, float duration)
		{
			return To(txt, () => txt.color.a, a => { Color c = txt.color; c.a = a; txt.color = c; }, endValue, duration, F);
		}

		public static Tweener DOColor(this Text txt, Color endValue, float duration)
		{
			return To(txt, () => txt.color, c => txt.color = c, endValue, duration, C);
		}

		// Kills the tweens that were made on this component; returns how many.
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.KillByTarget(target, complete);
		}
	}
}
