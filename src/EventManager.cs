using System;
using System.Collections.Generic;

/// <summary>
/// Global events by name, for handlers without arguments and handlers of one int. A handler is
/// registered once per event, however often it starts listening, and one StopListening removes it.
/// </summary>
public static class EventManager
{
	private static Dictionary<string, Action> events = new Dictionary<string, Action>();
	private static Dictionary<string, Action<int>> intEvents = new Dictionary<string, Action<int>>();

	public static void StartListening(string eventName, Action listener)
	{
		Action handlers;
		events.TryGetValue(eventName, out handlers);
		// Removed first so a second registration of the same handler does not call it twice.
		handlers -= listener;
		events[eventName] = handlers + listener;
	}

	public static void StartListening(string eventName, Action<int> listener)
	{
		Action<int> handlers;
		intEvents.TryGetValue(eventName, out handlers);
		handlers -= listener;
		intEvents[eventName] = handlers + listener;
	}

	public static void StopListening(string eventName, Action listener)
	{
		Action handlers;
		if (events.TryGetValue(eventName, out handlers))
		{
			events[eventName] = handlers - listener;
		}
	}

	public static void StopListening(string eventName, Action<int> listener)
	{
		Action<int> handlers;
		if (intEvents.TryGetValue(eventName, out handlers))
		{
			intEvents[eventName] = handlers - listener;
		}
	}

	/// <summary>
	/// Calls the handlers registered when the event is triggered; a handler that starts or stops
	/// listening changes the next trigger, not this one.
	/// </summary>
	public static void TriggerEvent(string eventName)
	{
		Action handlers;
		if (events.TryGetValue(eventName, out handlers) && handlers != null)
		{
			handlers();
		}
	}

	public static void TriggerEvent(string eventName, int value)
	{
		Action<int> handlers;
		if (intEvents.TryGetValue(eventName, out handlers) && handlers != null)
		{
			handlers(value);
		}
	}
}
