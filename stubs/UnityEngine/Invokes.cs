// Stand-in for the game engine (UnityEngine): Invoke and InvokeRepeating (internal): due calls run
// in the frame's coroutine step, by method name.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Due calls run by name, at most once per Tick; repeating ones move on by their rate;
	/// cancelled entries, and those whose target is destroyed, are dropped after each pass.
	/// </summary>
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
