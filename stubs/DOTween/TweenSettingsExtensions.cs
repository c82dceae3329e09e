// Stand-in for the DOTween tween library (DG.Tweening): the chainable settings of a tween.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		// Waits this long before the first loop (only before the tween has started).
		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (!t.started) {
				t.delay = delay;
			}
			return t;
		}

		// loops: how many times it plays; -1 forever.
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		// Plays from the given value to the current one; the target jumps to the given value at once.
		public static T From<T>(this T t) where T : Tweener
		{
			t.MakeFrom();
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
}
