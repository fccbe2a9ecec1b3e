// Stands in for NGUI (not in the tree): UICamera, NGUI's event camera: the input scheme in use and the object
// under the pointer. Input events themselves reach objects as messages (OnPress, OnClick...) from the host.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller,
	}

	/// <summary>The input scheme last used.</summary>
	public static ControlScheme currentScheme = ControlScheme.Touch;

	/// <summary>The object under the pointer, set by whoever delivers the input; null when there is none.</summary>
	public static GameObject hoveredObject;

	/// <summary>Whether the object is the one under the pointer.</summary>
	public static bool IsHighlighted(GameObject go)
	{
		return go != null && hoveredObject == go;
	}
}
