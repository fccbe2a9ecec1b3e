/*
 * Adds overloads of Unity's component lookups that take an includeInactive flag. With the flag
 * false each defers to the ordinary Unity call. With it true they collect matches from the whole
 * subtree, inactive objects included, then keep either the first hit or only hits sitting on the
 * component's own GameObject. The Type-based GetComponents fills one static list that is shared
 * between calls.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public static class ComponentExtension
{
	/// <summary>
	/// Scratch list for the Type-based GetComponents; it is cleared on entry and copied into a new
	/// array, so callers never receive the list itself.
	/// </summary>
	static List<Component> cachedComponentList = new List<Component>();

	public static T GetComponentInChildren<T>(this Component component, bool includeInactive) where T : Component
	{
		if(!includeInactive)
		{
			return component.GetComponentInChildren<T>();
		}
		
		// Unity's search starts with this object, so a match on the object itself comes first;
		// null when the subtree has none.
		T[] comps = component.GetComponentsInChildren<T>(includeInactive);
		
		if(comps.Length > 0)
			return comps[0];
		
		return null;
	}

	public static T GetComponent<T>(this Component component, bool includeInactive) where T : Component
	{
		if (!includeInactive)
		{
			return component.GetComponent<T>();
		}
		
		// Scans the subtree and returns the first result whose GameObject is this one, so
		// components on children are ignored; null if none.
		T[] comps = component.GetComponentsInChildren<T>(includeInactive);
		int count = comps.Length;
		for (int i = 0; i < count; ++i)
		{
			if (comps[i].gameObject == component.gameObject)
			{
				return comps[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Same filtering as the generic overload, with the component type given at runtime.
	/// </summary>
	public static Component GetComponent(this Component component, Type type, bool includeInactive)
	{
		if(!includeInactive)
		{
			return component.GetComponent(type);
		}

		Component[] comps = component.GetComponentsInChildren(type, includeInactive);
		int count = comps.Length;
		for ( int i = 0; i < count; ++i )
		{
			if ( comps[i].gameObject == component.gameObject )
			{
				return comps[i];
			}
		}

		return null;
	}
	
	public static T[] GetComponents<T>(this Component component, bool includeInactive) where T : Component
	{
		T[] result;
		
		if(!includeInactive)
		{
			result = component.GetComponents<T>();
		}
		else
		{
			List<T> comps = new List<T>();
			
			// Keeps only components on this GameObject, so children's components never appear; the
			// array is empty when none match.
			T[] arr = component.GetComponentsInChildren<T>(includeInactive);
			int count = arr.Length;
			for (int i = 0; i < count; ++i)
			{
				if (arr[i].gameObject == component.gameObject)
				{
					comps.Add(arr[i]);
				}
			}

			result = comps.ToArray();
		}

		return result;
	}

	public static Component[] GetComponents(this Component component, Type type, bool includeInactive)
	{
		// Cleared first so an earlier call's results can't leak in; the false branch below returns
		// without using it.
		cachedComponentList.Clear();
		
		if(!includeInactive)
		{
			return component.GetComponents(type);
		}
		
		Component[] arr = component.GetComponentsInChildren(type, true);
		int count = arr.Length;
		for (int i = 0; i < count; ++i)
		{
			if (arr[i].gameObject == component.gameObject)
			{
				cachedComponentList.Add(arr[i]);
			}
		}

		return cachedComponentList.ToArray();
	}
}
