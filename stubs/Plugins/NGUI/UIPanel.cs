// Stands in for NGUI (not in the tree): UIPanel, the rect that groups widgets: its alpha, depth, clip region and
// renderer sorting (kept, nothing is drawn).
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] Vector4 mClipRegion = Vector4.zero;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] string mSortingLayerName = "Default";

	/// <summary>The panel's alpha, clamped to 0..1.</summary>
	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>The clip rect in the panel's space: centre in x, y and size in z, w (0 size = no clipping).</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRegion; }
		set { mClipRegion = value; }
	}

	/// <summary>The clip rect in use; the same as baseClipRegion here, as no clip offset is kept.</summary>
	public Vector4 finalClipRegion
	{
		get { return mClipRegion; }
	}

	/// <summary>The clip rect's corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector4 c = mClipRegion;
			return UIWidget.Corners(cachedTransform, new Rect(c.x - c.z * 0.5f, c.y - c.w * 0.5f, c.z, c.w));
		}
	}

	public int sortingOrder
	{
		get { return mSortingOrder; }
	}

	public string sortingLayerName
	{
		get { return mSortingLayerName; }
	}
}
