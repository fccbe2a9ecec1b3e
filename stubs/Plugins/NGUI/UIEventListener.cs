// Stands in for NGUI (not in the tree): UIEventListener, a component that turns the NGUI messages its object
// receives (OnClick, OnPress, OnHover) into delegate calls; no NGUI drag is sent here, so onDragOver and onDragOut
// are never called.
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public Action<GameObject> onClick;
	public Action<GameObject, bool> onPress;
	public Action<GameObject, bool> onHover;
	public Action<GameObject> onDragOver;
	public Action<GameObject> onDragOut;

	/// <summary>The object's listener, added if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed);
	}

	void OnHover(bool isOver)
	{
		if (onHover != null)
			onHover(gameObject, isOver);
	}
}
