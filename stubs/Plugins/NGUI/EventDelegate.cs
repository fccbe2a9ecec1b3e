// Stands in for NGUI (not in the tree): EventDelegate, a callback kept in a list (such as a popup list's
// onChange) and run with the rest of the list.
using System;
using System.Collections.Generic;

[Serializable]
public class EventDelegate
{
	[NonSerialized] Action mCallback;

	public EventDelegate()
	{
	}

	public EventDelegate(Action callback)
	{
		mCallback = callback;
	}

	public void Execute()
	{
		if (mCallback != null)
			mCallback();
	}

	/// <summary>Adds the callback to the list unless it is there already; returns its entry.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Action callback)
	{
		if (list == null || callback == null)
			return null;
		foreach (EventDelegate del in list)
		{
			if (del != null && del.mCallback == callback)
				return del;
		}
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	/// <summary>Runs every entry of the list, in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null)
				del.Execute();
		}
	}
}
