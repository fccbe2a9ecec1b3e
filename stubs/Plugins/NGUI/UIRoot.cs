// Stands in for NGUI (not in the tree): UIRoot, the top of an NGUI hierarchy: its height in UI units and a
// broadcast of a message to every active root's hierarchy.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	static readonly List<UIRoot> roots = new List<UIRoot>();

	/// <summary>The height of the screen in UI units that the UI is laid out for (0 = the screen's pixels).</summary>
	public int manualHeight = 720;

	/// <summary>The screen's height in UI units: manualHeight, or the screen's pixel height when that is 0.</summary>
	public int activeHeight
	{
		get { return manualHeight > 0 ? manualHeight : Mathf.Max(1, Screen.height); }
	}

	/// <summary>Sends the message with its argument to every object below each active root.</summary>
	public static void Broadcast(string funcName, object param)
	{
		foreach (UIRoot root in roots.ToArray())
		{
			if (root && root.gameObject.activeInHierarchy)
				root.gameObject.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnEnable()
	{
		if (!roots.Contains(this))
			roots.Add(this);
	}

	void OnDisable()
	{
		roots.Remove(this);
	}
}
