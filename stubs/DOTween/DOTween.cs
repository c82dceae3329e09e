// Stand-in for the DOTween tween library (DG.Tweening): a small working replacement that runs the
// game's tweens on the engine stand-in's frames. DOTween holds the playing tweens; the engine's
// frame calls Tick (after coroutines and invokes, before LateUpdate) and Engine.Reset calls KillAll.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		internal static void Add(Tween t)
		{
			active.Add(t);
		}

		internal static void Remove(Tween t)
		{
			active.Remove(t);
		}

		// One frame of tweens. Tweens created before this call advance by deltaTime now; tweens
		// created by the callbacks it fires begin on the next call.
		public static void Tick(float deltaTime)
		{
			Tween[] playing = active.ToArray();
			foreach (Tween t in playing) {
				if (t.killed) {
					continue;
				}
				try {
					t.Update(deltaTime);
				} catch (Exception e) {
					t.killed = true;
					Console.Error.WriteLine("[DOTween] a tween failed and was killed: " + e);
				}
			}
			active.RemoveAll(t => t.killed);
		}

		// Kills every playing tween without completing it (no callbacks). Returns how many.
		public static int KillAll(bool complete = false)
		{
			Tween[] playing = active.ToArray();
			active.Clear();
			foreach (Tween t in playing) {
				t.Kill(complete);
			}
			return playing.Length;
		}

		// Runs a tween callback; as DOTween's safe mode does, an error inside it is logged, not thrown.
		internal static void Fire(TweenCallback callback)
		{
			if (callback == null) {
				return;
			}
			try {
				callback();
			} catch (Exception e) {
				Console.Error.WriteLine("[DOTween] an error inside a tween callback was taken care of: " + e);
			}
		}
	}
}
