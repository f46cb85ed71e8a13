/*
 * Static string-keyed event hubs: the listeners for each event name are combined into one
 * multicast delegate, which Invoke calls with or without an argument. Adding and removing share a
 * lock on the table, and when an event's last listener is removed its entry is dropped, so
 * invoking it, like invoking a name never added, does nothing.
 */
using System.Collections.Generic;
using System;

public static class Messenger<T>
{
	/// <summary>
	/// Each closed type such as Messenger&lt;int&gt; gets its own static table, so listeners added
	/// under one T are never invoked for another.
	/// </summary>
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Action<T> handler)
	{
		lock (eventTable) {
			if (!eventTable.ContainsKey(eventType))
			{
				eventTable.Add(eventType, null);
			}
			
			// Null plus a handler yields the handler alone; adding the same handler twice makes
			// Invoke call it twice.
			eventTable[eventType] = (Action<T>)eventTable[eventType]  + handler;
		}
	}
	
	
	public static void RemoveListener(string eventType, Action<T> handler)
	{
		lock (eventTable) {
			if (eventTable.ContainsKey(eventType))
			{
				eventTable[eventType] = (Action<T>)eventTable[eventType]  - handler;

				// Removing a handler that was never added leaves the delegate unchanged; only an
				// emptied delegate drops the key.
				if (eventTable[eventType] == null)
				{
					eventTable.Remove(eventType);
				}
			}
		}
	}
	
	

	public static void Invoke(string eventType, T arg1)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Action<T> callback = d as Action<T>;
			
			if (callback != null) {
				callback(arg1);
			}
		}
	}
}

/// <summary>
/// Listener table for events without an argument, with the same rules as Messenger&lt;T&gt;.
/// </summary>
public static class Messenger
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Action handler)
	{
		lock (eventTable) {
			if (!eventTable.ContainsKey(eventType))
			{
				eventTable.Add(eventType, null);
			}
			eventTable[eventType] = (Action)eventTable[eventType] + handler;
		}
	}

	public static void RemoveListener(string eventType, Action handler)
	{
		lock (eventTable) {
			if (eventTable.ContainsKey(eventType))
			{
				eventTable[eventType] = (Action)eventTable[eventType] - handler;
				if (eventTable[eventType] == null)
				{
					eventTable.Remove(eventType);
				}
			}
		}
	}

	public static void Invoke(string eventType)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Action callback = d as Action;
			if (callback != null) {
				callback();
			}
		}
	}
}
