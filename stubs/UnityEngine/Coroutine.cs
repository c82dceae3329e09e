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
		internal string methodName;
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

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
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
			c.methodName = methodName;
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

	// Invoke and InvokeRepeating: due calls run in the frame's coroutine step, by method name.
	internal static class Invokes
	{
		sealed class Entry
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public double rate;
			public bool cancelled;
		}

		static readonly List<Entry> entries = new List<Entry>();

		internal static void Add(MonoBehaviour target, string method, float delay, float rate)
		{
			entries.Add(new Entry { target = target, method = method, due = Time.now + delay, rate = rate });
		}

		internal static void Cancel(MonoBehaviour target, string method)
		{
			foreach (Entry e in entries) {
				if (e.target == target && (method == null || e.method == method)) {
					e.cancelled = true;
				}
			}
		}

		internal static void Tick()
		{
			foreach (Entry e in entries.ToArray()) {
				if (e.cancelled) {
					continue;
				}
				if (e.target.destroyed) {
					e.cancelled = true;
					continue;
				}
				if (Time.now + 1e-5 < e.due) {
					continue;
				}
				if (e.rate > 0) {
					e.due += e.rate;
				} else {
					e.cancelled = true;
				}
				Runtime.CallMessage(e.target, e.method, null, false, true);
			}
			entries.RemoveAll(e => e.cancelled);
		}

		internal static void Clear()
		{
			entries.Clear();
		}
	}
}
