// Stands in for NGUI (not in the tree): UIScrollView, a panel's content that can move inside its clip region:
// which axes may move, the content's bounds, and scrolling by a wheel delta.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public bool canMoveHorizontally = false;
	public bool canMoveVertically = true;

	/// <summary>Whether dragging stops when the content fits inside the clip region.</summary>
	public bool disableDragIfFits = false;

	/// <summary>Share of the clip region one wheel unit scrolls.</summary>
	public float scrollWheelFactor = 0.25f;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
				mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	/// <summary>The box around the active child widgets, in this object's space (empty if there are none).</summary>
	public Bounds bounds
	{
		get
		{
			Transform self = transform;
			bool any = false;
			Bounds b = new Bounds(Vector3.zero, Vector3.zero);
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(false))
			{
				Rect r = w.LocalRect();
				Transform t = w.transform;
				Vector3[] corners =
				{
					new Vector3(r.xMin, r.yMin, 0f), new Vector3(r.xMin, r.yMax, 0f),
					new Vector3(r.xMax, r.yMax, 0f), new Vector3(r.xMax, r.yMin, 0f),
				};
				foreach (Vector3 c in corners)
				{
					Vector3 p = self.InverseTransformPoint(t.TransformPoint(c));
					if (!any)
					{
						b = new Bounds(p, Vector3.zero);
						any = true;
					}
					else
					{
						b.Encapsulate(p);
					}
				}
			}
			return b;
		}
	}

	/// <summary>Whether the content is wider than the clip region (any content, without clipping).</summary>
	public bool shouldMoveHorizontally
	{
		get
		{
			Vector4 clip = panel != null ? panel.finalClipRegion : Vector4.zero;
			float size = bounds.size.x;
			return clip.z > 0f ? size > clip.z + 0.001f : size > 0f;
		}
	}

	/// <summary>Whether the content is higher than the clip region (any content, without clipping).</summary>
	public bool shouldMoveVertically
	{
		get
		{
			Vector4 clip = panel != null ? panel.finalClipRegion : Vector4.zero;
			float size = bounds.size.y;
			return clip.w > 0f ? size > clip.w + 0.001f : size > 0f;
		}
	}

	/// <summary>
	/// Moves the content by delta × scrollWheelFactor clip regions along the axis that can move (vertical first;
	/// a positive delta moves it down or right), shifting the clip region back so it stays in place on screen.
	/// </summary>
	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy || delta == 0f)
			return;
		UIPanel p = panel;
		Vector4 clip = p != null ? p.baseClipRegion : Vector4.zero;
		Vector3 move = Vector3.zero;
		if (canMoveVertically)
			move.y = -delta * scrollWheelFactor * (clip.w > 0f ? clip.w : Screen.height);
		else if (canMoveHorizontally)
			move.x = delta * scrollWheelFactor * (clip.z > 0f ? clip.z : Screen.width);
		else
			return;

		transform.localPosition += move;
		if (p != null)
			p.baseClipRegion = new Vector4(clip.x - move.x, clip.y - move.y, clip.z, clip.w);
	}
}
