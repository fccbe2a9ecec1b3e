// Stands in for NGUI (not in the tree): UITable, which lays its children out in rows of `columns` cells
// (0 = one row), each column as wide and each row as high as its largest child widget, from the top-left.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
	/// <summary>Same order as UIGrid.Sorting: the game casts one to the other.</summary>
	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;
	public Sorting sorting = Sorting.None;

	/// <summary>The order used with Sorting.Custom.</summary>
	public Comparison<Transform> onCustomSort;

	/// <summary>Lays the children out at once. A child's size is its own widget's (none: zero).</summary>
	public virtual void Reposition()
	{
		List<Transform> list = GetChildList(hideInactive, (int)sorting, onCustomSort);
		int count = list.Count;
		int perRow = columns > 0 ? columns : Mathf.Max(count, 1);
		int rows = (count + perRow - 1) / perRow;
		float[] colWidth = new float[perRow];
		float[] rowHeight = new float[rows];
		Rect[] rects = new Rect[count];

		for (int i = 0; i < count; i++)
		{
			UIWidget w = list[i].GetComponent<UIWidget>();
			Vector3 s = list[i].localScale;
			Rect r = w ? w.LocalRect() : new Rect(0f, 0f, 0f, 0f);
			r = new Rect(r.x * s.x, r.y * s.y, r.width * s.x, r.height * s.y);
			rects[i] = r;
			colWidth[i % perRow] = Mathf.Max(colWidth[i % perRow], r.width);
			rowHeight[i / perRow] = Mathf.Max(rowHeight[i / perRow], r.height);
		}

		float y = 0f;
		for (int row = 0; row < rows; row++)
		{
			float x = 0f;
			for (int col = 0; col < perRow; col++)
			{
				int i = row * perRow + col;
				if (i >= count)
					break;
				Transform t = list[i];
				Rect r = rects[i];
				// Top-left corner of the rect to (x + padding, y - padding).
				t.localPosition = new Vector3(x + padding.x - r.xMin, y - padding.y - r.yMax, t.localPosition.z);
				x += colWidth[col] + padding.x * 2f;
			}
			y -= rowHeight[row] + padding.y * 2f;
		}
	}
}
