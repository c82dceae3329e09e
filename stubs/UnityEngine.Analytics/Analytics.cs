// Stand-in for Unity Analytics (UnityEngine.Analytics): a custom event is only logged, by name, to stderr.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
		{
			Console.Error.WriteLine("[analytics] " + customEventName);
		}
	}
}
