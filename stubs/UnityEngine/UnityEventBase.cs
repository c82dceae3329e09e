// Stand-in for the game engine (UnityEngine.Events): the base of the UI events and their listener
// delegates. When a control is copied by Instantiate, listeners on objects inside the copied tree
// are moved to the copies.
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
}
