// Stand-in for DOTween (DG.Tweening): the shortcuts, eases and settings this game uses, tweening
// for real on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Only these seven eases exist in this stub, while DOTween itself offers many more.
	/// </summary>
	public enum Ease { Linear, InQuart, InQuint, OutCubic, OutQuart, OutQuint, InOutCubic }

	public class Tweener
	{
		internal Component target;
		internal Func<Vector4> getter;
		internal Action<Vector4> setter;
		internal Vector4 from, to;
		internal float start, duration, delay;
		internal Ease ease;
		bool begun;

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }

		/** Moves the value to its place at this time (or its end); true once it is at the end. */
		internal bool Update(bool complete)
		{
			float t = complete || this.duration <= 0 ? 1f : (Time.time - this.start - this.delay) / this.duration;
			if(t < 0f) return false;
			if(!this.begun) { this.begun = true; this.from = this.getter(); }
			t = t > 0.9999f ? 1f : t;
			this.setter(Vector4.LerpUnclamped(this.from, this.to, Eval(this.ease, t)));
			return t >= 1f;
		}

		static float Eval(Ease ease, float t)
		{
			switch(ease)
			{
				case Ease.InQuart: return MathF.Pow(t, 4);
				case Ease.InQuint: return MathF.Pow(t, 5);
				case Ease.OutCubic: return 1 - MathF.Pow(1 - t, 3);
				case Ease.OutQuart: return 1 - MathF.Pow(1 - t, 4);
				case Ease.OutQuint: return 1 - MathF.Pow(1 - t, 5);
				case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - MathF.Pow(2 - 2 * t, 3) / 2;
				default: return t;
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();

		static DOTween() { Player.onUpdate += () => tweens.RemoveAll(t => !t.target || t.Update(false)); }

		public static int KillAll() { int count = tweens.Count; tweens.Clear(); return count; }

		internal static Tweener To(Component target, Func<Vector4> getter, Action<Vector4> setter, Vector4 to, float duration)
		{
			// A tween made here eases linearly unless SetEase is called, because Linear is the
			// enum's first value, unlike DOTween, whose default ease is OutQuad.
			var t = new Tweener { target = target, getter = getter, setter = setter, to = to, duration = duration, start = Time.time };
			tweens.Add(t);
			return t;
		}

		/** Snaps the target's tweens to their end values and ends them. */
		internal static int Complete(Component target)
		{
			return tweens.RemoveAll(t => t.target == target && (t.Update(true) || true));
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return DOTween.To(target, () => new Vector4(target.color.a, 0, 0, 0),
				v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector4(endValue, 0, 0, 0), duration);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return DOTween.To(target, () => new Vector4(target.alpha, 0, 0, 0), v => target.alpha = v.x, new Vector4(endValue, 0, 0, 0), duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(target, () => new Vector4(target.localPosition.x, target.localPosition.y, target.localPosition.z, 0),
				v => target.localPosition = new Vector3(v.x, v.y, v.z), new Vector4(endValue.x, endValue.y, endValue.z, 0), duration);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			return DOTween.To(target, () => new Vector4(target.anchoredPosition.x, target.anchoredPosition.y, 0, 0),
				v => target.anchoredPosition = new Vector2(v.x, v.y), new Vector4(endValue.x, endValue.y, 0, 0), duration);
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
		{
			return DOTween.To(target, () => new Vector4(target.anchoredPosition.x, 0, 0, 0),
				v => target.anchoredPosition = new Vector2(v.x, target.anchoredPosition.y), new Vector4(endValue, 0, 0, 0), duration);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
		{
			return DOTween.To(target, () => new Vector4(target.anchoredPosition.y, 0, 0, 0),
				v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.x), new Vector4(endValue, 0, 0, 0), duration);
		}

		public static int DOComplete(this Component target) { return DOTween.Complete(target); }
	}
}
