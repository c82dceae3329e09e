// Stand-in for the game engine (UnityEngine.Events): an event with one argument (Toggle's
// onValueChanged); see UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			calls.Add(call);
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
