// Stand-in for the game engine (UnityEngine): a running coroutine, and the scheduler that resumes
// coroutines once a frame. StartCoroutine runs the routine at once up to its first yield; a nested
// IEnumerator yielded directly runs inside the same coroutine. Coroutines end with their script's
// object (destroyed or deactivated).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object waitFor;
		internal long readyFrame;
		internal double readyTime;

		internal Coroutine()
		{
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) {
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			GameObject go = owner.gameObject;
			if (go == null || !go.activeInHierarchy || !Runtime.InScene(go)) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.stack.Push(routine);
			running.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done) {
				IEnumerator top = c.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					c.done = true;
					return;
				}
				if (c.done) {
					return;
				}
				if (!moved) {
					c.stack.Pop();
					if (c.stack.Count == 0) {
						c.done = true;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) {
					c.stack.Push(nested);
					continue;
				}
				// Any other yielded value, null included, resumes at the next frame's coroutine
				// step in this stub, unlike Unity, which resumes WaitForEndOfFrame at the end of
				// the current frame and WaitForFixedUpdate after the next physics step.
				c.waitFor = current;
				c.readyFrame = Time.frames + 1;
				c.readyTime = current is WaitForSeconds w ? Time.now + w.seconds : 0.0;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is Coroutine other) {
				return other.done;
			}
			if (c.waitFor is AsyncOperation op) {
				return op.isDone;
			}
			return Time.frames >= c.readyFrame && Time.now >= c.readyTime - 1e-5;
		}

		// The coroutine step of a frame.
		internal static void Tick()
		{
			foreach (Coroutine c in running.ToArray()) {
				if (c.done) {
					continue;
				}
				GameObject go = c.owner.gameObject;
				if (c.owner.destroyed || go == null || !go.activeInHierarchy) {
					c.done = true;
					continue;
				}
				if (Ready(c)) {
					Advance(c);
				}
			}
			running.RemoveAll(c => c.done);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running) {
				if (c.owner == owner) {
					c.done = true;
				}
			}
		}

		internal static void Clear()
		{
			foreach (Coroutine c in running) {
				c.done = true;
			}
			running.Clear();
		}
	}
}
