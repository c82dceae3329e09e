// Stand-in for the game engine (UnityEngine.Events): an event without arguments (Button's
// onClick); see UnityEventBase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			calls.Add(call);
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
}
