// Stand-in for the DOTween tween library (DG.Tweening): the easing curves the game uses, with their math.
using System;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InQuad,
		OutQuad,
		InOutQuad,
		OutQuart,
		InExpo,
		InBack,
		OutBack,
		InOutBack,
		InOutElastic
	}

	internal static class EaseCurve
	{
		const float Overshoot = 1.70158f;

		// The eased fraction for a linear fraction t in [0, 1]; 0 maps to 0 and 1 to 1.
		public static float Evaluate(Ease ease, float t)
		{
			if (t <= 0f) {
				return 0f;
			}
			if (t >= 1f) {
				return 1f;
			}
			switch (ease) {
			case Ease.Linear:
				return t;
			case Ease.InQuad:
				return t * t;
			case Ease.InOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case Ease.OutQuart:
				return 1f - (float)Math.Pow(1f - t, 4);
			case Ease.InExpo:
				return (float)Math.Pow(2, 10 * (t - 1));
			case Ease.InBack:
				return t * t * ((Overshoot + 1f) * t - Overshoot);
			case Ease.OutBack:
				t -= 1f;
				return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
			case Ease.InOutBack: {
				float s = Overshoot * 1.525f;
				t *= 2f;
				if (t < 1f) {
					return 0.5f * (t * t * ((s + 1f) * t - s));
				}
				t -= 2f;
				return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
			}
			case Ease.InOutElastic: {
				double c = 2 * Math.PI / 4.5;
				double w = Math.Sin((20 * t - 11.125) * c);
				if (t < 0.5f) {
					return (float)(-0.5 * Math.Pow(2, 20 * t - 10) * w);
				}
				return (float)(0.5 * Math.Pow(2, -20 * t + 10) * w + 1);
			}
			default: // OutQuad, DOTween's default
				return 1f - (1f - t) * (1f - t);
			}
		}
	}
}
