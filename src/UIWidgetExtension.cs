using UnityEngine;

public static class UIWidgetExtension
{
	/// <summary>
	/// Anchors to widget at the selected pivot point (the target's couterpart)
	/// </summary>
	/// <param name="widget">Widget to anchor.</param>
	/// <param name="pivot">Anchor target point.</param>
	/// <param name="target">Target widget.</param>
	/// <param name="anchorPoint">Pivot.</param>
	public static void AnchorToWidget(this UIWidget widget, UIWidget.Pivot pivot, UIWidget target, UIWidget.Pivot anchorPoint)
	{
		// The pivot must be set first because the other overload picks which edges to anchor from
		// widget.pivot.
		widget.pivot = pivot;
		AnchorToWidget( widget, target, anchorPoint );
	}
	
	/// <summary>
	/// Anchors to widget at the selected pivot point (the target's couterpart)
	/// </summary>
	/// <param name="widget">Widget to anchor.</param>
	/// <param name="target">Target widget.</param>
	/// <param name="anchorPoint">Anchor point.</param>
	public static void AnchorToWidget(this UIWidget widget, UIWidget target, UIWidget.Pivot anchorPoint)
	{
		// Anchors the widget's edges to the point on the target named by anchorPoint (zero offset,
		// or half the widget's size each way for centred pivots). The position along the target runs
		// from 0 on the left to 1 on the right; centre columns use 0.5.
		float relativePivot = 0f;
		if( IsLeft(anchorPoint) )
		{
			relativePivot = 0f;
		}
		else if( IsRight(anchorPoint) )
		{
			relativePivot = 1f;
		}
		else
		{
			relativePivot = 0.5f;
		}

		// horizontal anchors
		if( IsLeft(widget.pivot) )
		{
			widget.leftAnchor.target = target.cachedTransform;
			widget.leftAnchor.relative = relativePivot;
			widget.leftAnchor.absolute = 0;
			// Only the edge on the pivot's side follows the target. The opposite edge is cleared
			// so the widget keeps its width.
			widget.rightAnchor.target = null;
		}
		else if( IsRight(widget.pivot) )
		{
			widget.rightAnchor.target = target.cachedTransform;
			widget.rightAnchor.relative = relativePivot;
			widget.rightAnchor.absolute = 0;
			widget.leftAnchor.target = null;
		}
		else
		{
			widget.leftAnchor.target = target.cachedTransform;
			widget.leftAnchor.relative = relativePivot;
			widget.leftAnchor.absolute = -widget.width / 2;
			widget.rightAnchor.target = target.cachedTransform;
			widget.rightAnchor.relative = relativePivot;
			widget.rightAnchor.absolute = widget.width - widget.width / 2;
		}

		// NGUI's relative value is 0 at the bottom and 1 at the top, so top pivots map to 1.
		if( IsTop(anchorPoint) )
		{
			relativePivot = 1f;
		}
		else if( IsBottom(anchorPoint) )
		{
			relativePivot = 0f;
		}
		else
		{
			relativePivot = 0.5f;
		}

		// vertical anchors
		if( IsTop(widget.pivot) )
		{
			widget.topAnchor.target = target.cachedTransform;
			widget.topAnchor.relative = relativePivot;
			widget.topAnchor.absolute = 0;
			widget.bottomAnchor.target = null;
		}
		else if( IsBottom(widget.pivot) )
		{
			widget.bottomAnchor.target = target.cachedTransform;
			widget.bottomAnchor.relative = relativePivot;
			widget.bottomAnchor.absolute = 0;
			widget.topAnchor.target = null;
		}
		else
		{
			widget.topAnchor.target = target.cachedTransform;
			widget.topAnchor.relative = relativePivot;
			widget.topAnchor.absolute = widget.height - widget.height / 2;
			widget.bottomAnchor.target = target.cachedTransform;
			widget.bottomAnchor.relative = relativePivot;
			widget.bottomAnchor.absolute = -widget.height / 2;
		}
	}
	
	/// <summary>
	/// Each helper matches one edge column or row. Centre pivots match neither Left nor Right, or
	/// neither Top nor Bottom.
	/// </summary>
	static bool IsLeft(UIWidget.Pivot p)
	{
		return (p == UIWidget.Pivot.Left || p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.BottomLeft);
	}
	
	static bool IsRight(UIWidget.Pivot p)
	{
		return (p == UIWidget.Pivot.Right || p == UIWidget.Pivot.TopRight || p == UIWidget.Pivot.BottomRight);
	}
	
	static bool IsTop(UIWidget.Pivot p)
	{
		return (p == UIWidget.Pivot.Top || p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.TopRight);
	}
	
	static bool IsBottom(UIWidget.Pivot p)
	{
		return (p == UIWidget.Pivot.Bottom || p == UIWidget.Pivot.BottomLeft || p == UIWidget.Pivot.BottomRight);
	}

	public static void SetInteractable(this UIWidget widget, bool enable)
	{
		// Only a Collider on the widget's own object is toggled. Without one, nothing changes.
		Collider c = widget.GetComponent<Collider>();
		
		if(c) c.enabled = enable;
	}
}
