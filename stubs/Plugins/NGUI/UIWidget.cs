// Stands in for NGUI (not in the tree): UIWidget, the base of what NGUI draws: colour and alpha, size, pivot,
// depth, the four edge anchors, and the geometry it fills when changed (kept, never drawn).
using System;
using UnityEngine;

public class UIWidget : UIRect
{
	/// <summary>The point of the rect that sits on the transform's position.</summary>
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	/// <summary>Called after a fill with the widget, the index of its first vertex and the buffers.</summary>
	public Action<UIWidget, int, BetterList<Vector3>, BetterList<Vector2>, BetterList<Color>> onPostFill;

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth = 0;
	[SerializeField] Texture mTexture;

	bool mChanged = true;
	readonly BetterList<Vector3> mVerts = new BetterList<Vector3>();
	readonly BetterList<Vector2> mUVs = new BetterList<Vector2>();
	readonly BetterList<Color> mCols = new BetterList<Color>();

	public Color color
	{
		get { return mColor; }
		set
		{
			bool changed = mColor != value;
			mColor = value;
			if (changed)
				MarkAsChanged();
		}
	}

	/// <summary>The alpha of the colour.</summary>
	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			Color c = mColor;
			c.a = value;
			color = c;
		}
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			int w = Mathf.Max(0, value);
			if (w != mWidth)
			{
				mWidth = w;
				MarkAsChanged();
			}
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			int h = Mathf.Max(0, value);
			if (h != mHeight)
			{
				mHeight = h;
				MarkAsChanged();
			}
		}
	}

	/// <summary>Changing the pivot moves the transform so the rect stays where it was.</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value)
				return;
			Vector2 before = PivotOffset(mPivot);
			Vector2 after = PivotOffset(value);
			mPivot = value;
			Transform t = cachedTransform;
			Vector3 scale = t.localScale;
			Vector3 pos = t.localPosition;
			pos.x += (after.x - before.x) * mWidth * scale.x;
			pos.y += (after.y - before.y) * mHeight * scale.y;
			t.localPosition = pos;
			MarkAsChanged();
		}
	}

	/// <summary>Where the pivot lies in the rect: x 0 left to 1 right, y 0 bottom to 1 top.</summary>
	public Vector2 pivotOffset
	{
		get { return PivotOffset(mPivot); }
	}

	/// <summary>The rect's centre in the widget's own space (the pivot is the origin).</summary>
	public Vector3 localCenter
	{
		get
		{
			Vector2 o = pivotOffset;
			return new Vector3((0.5f - o.x) * mWidth, (0.5f - o.y) * mHeight, 0f);
		}
	}

	public virtual Texture mainTexture
	{
		get { return mTexture; }
	}

	/// <summary>
	/// Makes the widget cover the rect (x, y = bottom-left corner) given in its parent's space: sets width and
	/// height and moves the transform to the pivot's place in that rect.
	/// </summary>
	public void SetRect(float x, float y, float width, float height)
	{
		Transform t = cachedTransform;
		Vector3 scale = t.localScale;
		Vector2 o = pivotOffset;
		this.width = Mathf.RoundToInt(scale.x != 0f ? width / scale.x : width);
		this.height = Mathf.RoundToInt(scale.y != 0f ? height / scale.y : height);
		t.localPosition = new Vector3(x + o.x * width, y + o.y * height, t.localPosition.z);
	}

	/// <summary>Asks for the geometry to be filled again (done in LateUpdate).</summary>
	public virtual void MarkAsChanged()
	{
		mChanged = true;
	}

	/// <summary>Adds the widget's vertices, UVs and colours to the buffers; the base widget has none.</summary>
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
	{
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		mChanged = true;
	}

	void LateUpdate()
	{
		UpdateAnchors();
		if (mChanged)
		{
			mChanged = false;
			mVerts.Clear();
			mUVs.Clear();
			mCols.Clear();
			OnFill(mVerts, mUVs, mCols);
		}
	}

	/// <summary>The rect's corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] worldCorners
	{
		get { return Corners(cachedTransform, LocalRect()); }
	}

	internal static Vector3[] Corners(Transform t, Rect r)
	{
		return new[] { t.TransformPoint(new Vector3(r.xMin, r.yMin)), t.TransformPoint(new Vector3(r.xMin, r.yMax)),
			t.TransformPoint(new Vector3(r.xMax, r.yMax)), t.TransformPoint(new Vector3(r.xMax, r.yMin)) };
	}

	/// <summary>The rect in the widget's own space (the pivot is the origin).</summary>
	internal Rect LocalRect()
	{
		Vector2 o = pivotOffset;
		return new Rect(-o.x * mWidth, -o.y * mHeight, mWidth, mHeight);
	}

	static Vector2 PivotOffset(Pivot p)
	{
		float x = (p == Pivot.TopLeft || p == Pivot.Left || p == Pivot.BottomLeft) ? 0f
			: (p == Pivot.TopRight || p == Pivot.Right || p == Pivot.BottomRight) ? 1f : 0.5f;
		float y = (p == Pivot.BottomLeft || p == Pivot.Bottom || p == Pivot.BottomRight) ? 0f
			: (p == Pivot.TopLeft || p == Pivot.Top || p == Pivot.TopRight) ? 1f : 0.5f;
		return new Vector2(x, y);
	}

	/// <summary>
	/// Moves each anchored edge to its target (a widget's rect, or a plain transform's position). An edge whose
	/// opposite is not anchored keeps the widget's size.
	/// </summary>
	void UpdateAnchors()
	{
		bool l = leftAnchor != null && leftAnchor.target;
		bool r = rightAnchor != null && rightAnchor.target;
		bool b = bottomAnchor != null && bottomAnchor.target;
		bool t = topAnchor != null && topAnchor.target;
		if (!l && !r && !b && !t)
			return;

		Transform self = cachedTransform;
		Vector3 scale = self.localScale;
		Vector2 o = pivotOffset;
		float w = mWidth * scale.x, h = mHeight * scale.y;
		float left = self.localPosition.x - o.x * w, bottom = self.localPosition.y - o.y * h;
		float right = left + w, top = bottom + h;

		if (l) left = Edge(leftAnchor, true);
		if (r) right = Edge(rightAnchor, true);
		if (b) bottom = Edge(bottomAnchor, false);
		if (t) top = Edge(topAnchor, false);
		if (l && !r) right = left + w;
		if (r && !l) left = right - w;
		if (b && !t) top = bottom + h;
		if (t && !b) bottom = top - h;

		SetRect(left, bottom, Mathf.Max(0f, right - left), Mathf.Max(0f, top - bottom));
	}

	/// <summary>The anchored edge's coordinate in this widget's parent space.</summary>
	float Edge(AnchorPoint anchor, bool horizontal)
	{
		Transform target = anchor.target;
		Vector3 min = target.position, max = target.position;
		UIWidget widget = target.GetComponent<UIWidget>();
		if (widget)
		{
			Rect rect = widget.LocalRect();
			min = target.TransformPoint(new Vector3(rect.xMin, rect.yMin, 0f));
			max = target.TransformPoint(new Vector3(rect.xMax, rect.yMax, 0f));
		}
		Transform parent = cachedTransform.parent;
		if (parent)
		{
			min = parent.InverseTransformPoint(min);
			max = parent.InverseTransformPoint(max);
		}
		float a = horizontal ? min.x : min.y, c = horizontal ? max.x : max.y;
		return a + (c - a) * anchor.relative + anchor.absolute;
	}
}
