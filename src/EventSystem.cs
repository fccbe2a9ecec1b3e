/*
 * Type-keyed publish/subscribe hub: listeners for one event type are combined into a single
 * multicast delegate. SendEvent invokes the delegate stored under the event's runtime type, then
 * returns the event to the object pool. The extension takes a pooled event, lets an initializer
 * fill it and sends it, so listeners should not keep the event after their call.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class EventSystem : Singleton<EventSystem>
{
	public delegate void EventDelegate<T>(T e) where T : IEvent;

	private Dictionary<Type, Delegate> delegates = new Dictionary<Type, Delegate>();

	public void AddListener<T>(EventDelegate<T> del) where T : IEvent
	{
		if(this.delegates.ContainsKey(typeof(T)))
		{
			Delegate temp = this.delegates[typeof(T)];
			this.delegates[typeof(T)] = System.Delegate.Combine(temp, del);
		}
		else
		{
			this.delegates[typeof(T)] = del;
		}
	}

	public void RemoveListener<T>(EventDelegate<T> del) where T : IEvent
	{
		if (this.delegates.ContainsKey(typeof(T)))
		{
			var currentDel = System.Delegate.Remove(this.delegates[typeof(T)], del);
	
			// Delegate.Remove yields null once the last handler is gone, so the entry is dropped
			// instead of storing null.
			if (currentDel == null)
			{
				this.delegates.Remove(typeof(T));
			}
			else
			{
				this.delegates[typeof(T)] = currentDel;
			}
		}
	}

	public void SendEvent(IEvent e)
	{
		if (e == null)
		{
			Debug.Log("Invalid event argument: null");
			return;
		}
		
		// Lookup uses the exact runtime type, so a listener registered for a base type such as
		// GameEvent is not called for subclasses.
		if(this.delegates.ContainsKey(e.GetType()))
		{
			this.delegates[e.GetType()].DynamicInvoke(e);
		}

		// Runs whether or not a listener existed.
		ObjectPoolManager.ReturnObject(e);
	}
}

public static class EventSystemExtensions
{
	public static void SendEvent<T>(this EventSystem es, Action<T> initializer = null) where T : IEvent, new()
	{
		IEvent e = ObjectPoolManager.CreateObject<T>(initializer);
		es.SendEvent(e);
	}
}
