// Stand-in for the DOTween tween library (DG.Tweening): the Transform and CanvasGroup shortcuts
// that start tweens. Snapping is accepted and ignored; punch and shake end where they started.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.position, v => target.position = v, new Vector3(endValue, 0, 0), duration, 0);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, 0, 0), duration, 0);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.localPosition, v => target.localPosition = v, new Vector3(0, endValue, 0), duration, 1);
		}

		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.localPosition, v => target.localPosition = v, new Vector3(0, 0, endValue), duration, 2);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return new Tweener(target, () => new Vector3(target.alpha, 0, 0), v => target.alpha = v.x, new Vector3(endValue, 0, 0), duration, 0);
		}

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return new Tweener(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration, -1, Punch(punch, vibrato, elasticity));
		}

		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, Vector3.zero, duration, -1, Punch(punch, vibrato, elasticity));
		}

		/// <summary>
		/// The randomness argument is ignored in this stub. DOTween instead randomizes the shake
		/// direction at each step, spreading it by up to that many degrees.
		/// </summary>
		public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			// A steady shake on three axes at different rates (no random draws, so the game's random stream is untouched).
			double n = Math.Max(1.0, vibrato * duration);
			Func<Vector3, float, Vector3> shake = (start, f) => {
				if (f >= 1f) {
					return start;
				}
				float a = strength * (fadeOut ? 1f - f : 1f);
				return new Vector3(
					start.x + a * (float)Math.Sin(Math.PI * n * f),
					start.y + a * (float)Math.Sin(Math.PI * n * f * 1.3 + 1),
					start.z + a * (float)Math.Sin(Math.PI * n * f * 0.7 + 2));
			};
			return new Tweener(target, () => target.localEulerAngles, v => target.localEulerAngles = v, Vector3.zero, duration, -1, shake);
		}

		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return Jump(target, () => target.position, v => target.position = v, endValue, jumpPower, numJumps, duration);
		}

		public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return Jump(target, () => target.localPosition, v => target.localPosition = v, endValue, jumpPower, numJumps, duration);
		}

		// numJumps hops of jumpPower height while moving straight from the start to endValue.
		static Sequence Jump(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float jumpPower, int numJumps, float duration)
		{
			int hops = numJumps < 1 ? 1 : numJumps;
			Func<Vector3, float, Vector3> jump = (start, f) => {
				if (f >= 1f) {
					return endValue;
				}
				float g = f * hops - (float)Math.Floor(f * hops);
				return new Vector3(
					start.x + (endValue.x - start.x) * f,
					start.y + (endValue.y - start.y) * f + jumpPower * 4f * g * (1f - g),
					start.z + (endValue.z - start.z) * f);
			};
			Sequence s = new Sequence(target);
			s.Append(new Tweener(target, getter, setter, endValue, duration, -1, jump));
			return s;
		}

		// A swing along punch that dies away over the tween, vibrato half-swings in all; elasticity
		// scales the swings back past the start (0: none).
		static Func<Vector3, float, Vector3> Punch(Vector3 punch, int vibrato, float elasticity)
		{
			return (start, f) => {
				if (f >= 1f) {
					return start;
				}
				float k = (1f - f) * (float)Math.Sin(Math.PI * Math.Max(1, vibrato) * f);
				if (k < 0) {
					k *= elasticity;
				}
				return new Vector3(start.x + punch.x * k, start.y + punch.y * k, start.z + punch.z * k);
			};
		}
	}
}
