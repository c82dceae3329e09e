// Stand-in for the game engine (UnityEngine.Events): the events of UI controls (Button.onClick,
// Toggle.onValueChanged). When a control is copied by Instantiate, listeners on objects inside
// the copied tree are moved to the copies.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract UnityEventBase CloneWith(Dictionary<object, object> map);

		internal static List<T> Remap<T>(List<T> calls, Dictionary<object, object> map) where T : Delegate
		{
			List<T> copy = new List<T>();
			foreach (T call in calls) {
				copy.Add((T)Cloner.RemapDelegate(call, map));
			}
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			calls.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray()) {
				call();
			}
		}

		internal override UnityEventBase CloneWith(Dictionary<object, object> map)
		{
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
			copy.calls = Remap(calls, map);
			return copy;
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			calls.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			calls.Remove(call);
		}

		public void RemoveAllListeners()
		{
			calls.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray()) {
				call(arg0);
			}
		}

		internal override UnityEventBase CloneWith(Dictionary<object, object> map)
		{
			UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
			copy.calls = Remap(calls, map);
			return copy;
		}
	}
}
