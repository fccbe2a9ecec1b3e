// Stands in for NGUI (not in the tree): NGUITools, NGUI's helpers for activating objects, finding components
// up the hierarchy and finding the camera that draws a layer.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Activates or deactivates the object (and so its children in the hierarchy).</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go)
			go.SetActive(state);
	}

	/// <summary>Whether the behaviour is enabled on an active object.</summary>
	public static bool GetActive(Behaviour mb)
	{
		return mb && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	/// <summary>The first T on the object or one of its parents, or null.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go ? FindInParents<T>(go.transform) : null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T component = t.GetComponent<T>();
			if (component != null)
				return component;
		}
		return null;
	}

	/// <summary>
	/// An enabled camera whose culling mask has the layer, preferring one with a UICamera; null if there is none.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		Camera found = null;
		foreach (Camera cam in Camera.allCameras)
		{
			if ((cam.cullingMask & mask) == 0)
				continue;
			if (cam.GetComponent<UICamera>() != null)
				return cam;
			if (found == null)
				found = cam;
		}
		return found;
	}
}
