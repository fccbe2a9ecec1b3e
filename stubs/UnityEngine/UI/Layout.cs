// Stands in for the Unity engine: uGUI's layout (LayoutGroup, GridLayoutGroup, ContentSizeFitter, LayoutUtility,
// LayoutRebuilder). Nothing is laid out: every element keeps the size and position it is given, an element's
// minimum and preferred sizes are the size it has, and a rebuild changes nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		protected LayoutGroup() { }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		protected GridLayoutGroup() { }
	}

	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode
		{
			Unconstrained = 0,
			MinSize = 1,
			PreferredSize = 2
		}

		[SerializeField]
		protected FitMode m_HorizontalFit = FitMode.Unconstrained;

		[SerializeField]
		protected FitMode m_VerticalFit = FitMode.Unconstrained;

		protected ContentSizeFitter() { }

		public FitMode horizontalFit
		{
			get { return m_HorizontalFit; }
		}

		public FitMode verticalFit
		{
			get { return m_VerticalFit; }
		}

		/// <summary>Sizes the rectangle along the axis to the min or preferred size, which is the size it already has here.</summary>
		public virtual void SetLayoutHorizontal() { HandleSelfFittingAlongAxis(0); }

		public virtual void SetLayoutVertical() { HandleSelfFittingAlongAxis(1); }

		void HandleSelfFittingAlongAxis(int axis)
		{
			var rect = transform as RectTransform;
			var fitting = axis == 0 ? m_HorizontalFit : m_VerticalFit;
			if (rect == null || fitting == FitMode.Unconstrained)
				return;
			float size = fitting == FitMode.MinSize ? LayoutUtility.GetMinSize(rect, axis) : LayoutUtility.GetPreferredSize(rect, axis);
			rect.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
		}
	}

	public static class LayoutUtility
	{
		/// <summary>The element's current width (axis 0) or height (axis 1): no layout element reports a size of its own here.</summary>
		public static float GetMinSize(RectTransform rect, int axis)
		{
			return axis == 0 ? rect.rect.width : rect.rect.height;
		}

		public static float GetPreferredSize(RectTransform rect, int axis)
		{
			return axis == 0 ? rect.rect.width : rect.rect.height;
		}
	}

	public class LayoutRebuilder
	{
		LayoutRebuilder() { }

		/// <summary>Nothing to rebuild: the layout keeps what it is given.</summary>
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}
}
