// Stands in for the Unity engine: RectTransform, a Transform with a rectangle laid out in its parent's.
using System;

namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition = Vector2.zero;
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		Vector2 ParentSize
		{
			get
			{
				var parentRect = parent as RectTransform;
				return parentRect != null ? parentRect.rect.size : new Vector2(Screen.width, Screen.height);
			}
		}

		/// <summary>The rectangle in local space, from the anchors in the parent's rectangle and sizeDelta.</summary>
		public Rect rect
		{
			get
			{
				var size = Vector2.Scale(ParentSize, anchorMax - anchorMin) + sizeDelta;
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var delta = sizeDelta;
			delta[(int)axis] = size - ParentSize[(int)axis] * (anchorMax[(int)axis] - anchorMin[(int)axis]);
			sizeDelta = delta;
		}
	}
}
