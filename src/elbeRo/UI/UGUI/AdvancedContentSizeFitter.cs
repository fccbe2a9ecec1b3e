/*
 * Extends ContentSizeFitter so that fitted sizes include a padding. The horizontal and vertical
 * layout passes both route into one per-axis handler, which adds the summed padding to the min or
 * preferred size.
 */
using UnityEngine;

namespace elbeRo.UI.UGUI{
using UI = UnityEngine.UI;

public class AdvancedContentSizeFitter : UI.ContentSizeFitter {

    private RectTransform cachedRectTransform;
	[SerializeField] private RectOffset padding 				= new RectOffset();

    private RectTransform rectTransform
    {
        get
        {
            if (cachedRectTransform == null)
            {
                cachedRectTransform = GetComponent<RectTransform>();
            }

            return cachedRectTransform;
        }
    }

	private void HandleSelfFittingAlongAxis(int axis)
	{
		// Axis 0 is horizontal and uses left plus right padding; axis 1 is vertical and uses top
		// plus bottom.
		UI.ContentSizeFitter.FitMode fitting = (axis == 0 ? horizontalFit : verticalFit);
		int padding = (axis == 0 ? this.padding.left + this.padding.right : this.padding.top + this.padding.bottom);

		switch (fitting)
		{
			case UI.ContentSizeFitter.FitMode.MinSize:
				// For example, a preferred width of 120 with left and right padding of 10 each
				// sets the width to 140.
				rectTransform.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, UI.LayoutUtility.GetMinSize(rectTransform, axis) + padding);
				break;
			case UI.ContentSizeFitter.FitMode.PreferredSize:
				rectTransform.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, UI.LayoutUtility.GetPreferredSize(rectTransform, axis) + padding);
				break;
			case UI.ContentSizeFitter.FitMode.Unconstrained:
				// Unconstrained axes are left to the base class's own handling.
				if (axis == 0)
					base.SetLayoutHorizontal();
				else
					base.SetLayoutVertical();
				break;
		}
	}

	public override void SetLayoutHorizontal()
	{
		HandleSelfFittingAlongAxis(0);
	}

	public override void SetLayoutVertical()
	{
		HandleSelfFittingAlongAxis(1);
	}
}
}
