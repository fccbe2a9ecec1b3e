using UnityEngine;

/// <summary>
/// Base of the stretch components: every frame it fits its object (a widget, a panel's clip region, a
/// collider...) to the rect of a container, a widget or a clipping panel, on the axes the style names.
/// </summary>
public abstract class AbstractStretchComponent : CachedMonoBehaviour
{
	/// <summary>The object whose widget or panel gives the target rect.</summary>
	public GameObject container;

	[SerializeField]
	private UIStretch.Style style = UIStretch.Style.Both;

	public UIStretch.Style Style
	{
		get { return style; }
	}

	/// <summary>
	/// Fits the component to the target rect.
	/// </summary>
	protected abstract void Apply();

	void Update()
	{
		if (style != UIStretch.Style.None)
		{
			Apply();
		}
	}

	/// <summary>
	/// The container's rect in this object's own space. False without a container widget or panel.
	/// </summary>
	protected bool GetTargetRect(out Rect rect)
	{
		return GetTargetRect(out rect, cachedTransform);
	}

	/// <summary>
	/// The container's rect in the space of relativeTo (world space when null).
	/// </summary>
	protected bool GetTargetRect(out Rect rect, Transform relativeTo)
	{
		rect = new Rect();

		if (!container)
		{
			return false;
		}

		UIWidget widget = container.GetComponent<UIWidget>();
		UIPanel panel = container.GetComponent<UIPanel>();
		Vector3[] corners = widget ? widget.worldCorners : panel ? panel.worldCorners : null;

		if (corners == null)
		{
			return false;
		}

		Vector3 min = relativeTo ? relativeTo.InverseTransformPoint(corners[0]) : corners[0];
		Vector3 max = relativeTo ? relativeTo.InverseTransformPoint(corners[2]) : corners[2];

		rect = Rect.MinMaxRect(Mathf.Min(min.x, max.x), Mathf.Min(min.y, max.y), Mathf.Max(min.x, max.x), Mathf.Max(min.y, max.y));
		return true;
	}
}
