// Stand-in for the DOTween tween library (DG.Tweening): a tween of one value (a position, scale,
// rotation or alpha, carried as a Vector3) from its start to its end value with an ease, or along
// a shape of its own (punch, shake, jump) that ends where it started or at its end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		readonly float duration;
		readonly int axis;
		readonly Func<Vector3, float, Vector3> shape;
		Vector3 startValue;
		Vector3 endValue;
		bool isFrom;

		// axis: -1 for the whole value, 0, 1 or 2 for x, y or z alone (the others stay as they are).
		// shape: given the start value and the linear fraction, the value there (null: ease to endValue).
		internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, int axis = -1, Func<Vector3, float, Vector3> shape = null)
			: base(target)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.axis = axis;
			this.shape = shape;
		}

		internal override double Duration {
			get { return duration; }
		}

		internal override void Startup()
		{
			if (!isFrom) {
				startValue = getter();
			}
		}

		internal override void Render(double position)
		{
			float f = duration > 0 ? (float)(position / duration) : 1f;
			if (f > 1f) {
				f = 1f;
			}
			if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) {
				f = 1f - f;
			}
			if (shape != null) {
				Set(shape(startValue, f));
			} else {
				float e = EaseCurve.Evaluate(ease, f);
				Set(new Vector3(startValue.x + (endValue.x - startValue.x) * e, startValue.y + (endValue.y - startValue.y) * e, startValue.z + (endValue.z - startValue.z) * e));
			}
		}

		internal override void Rewind()
		{
			base.Rewind();
			if (started && !TargetGone) {
				Render(0);
			}
		}

		// From(): the given value becomes the start, the current one the end, and the target jumps there at once.
		internal void MakeFrom()
		{
			if (isFrom || started || shape != null || TargetGone) {
				return;
			}
			isFrom = true;
			startValue = endValue;
			endValue = getter();
			Set(startValue);
		}

		void Set(Vector3 v)
		{
			if (axis >= 0) {
				Vector3 current = getter();
				if (axis == 0) {
					current.x = v.x;
				} else if (axis == 1) {
					current.y = v.y;
				} else {
					current.z = v.z;
				}
				v = current;
			}
			setter(v);
		}
	}
}
