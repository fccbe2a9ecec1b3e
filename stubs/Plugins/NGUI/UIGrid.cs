// Stands in for NGUI (not in the tree): UIGrid, which places its children in cells of a fixed size, row by row
// from the top-left (maxPerLine cells a row, 0 = one row).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	/// <summary>Same order as UITable.Sorting: the game casts one to the other.</summary>
	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public Sorting sorting = Sorting.None;

	/// <summary>The order used with Sorting.Custom.</summary>
	public Comparison<Transform> onCustomSort;

	/// <summary>Places the children at once.</summary>
	public virtual void Reposition()
	{
		List<Transform> list = GetChildList(hideInactive, (int)sorting, onCustomSort);
		for (int i = 0; i < list.Count; i++)
		{
			int column = maxPerLine > 0 ? i % maxPerLine : i;
			int row = maxPerLine > 0 ? i / maxPerLine : 0;
			Transform t = list[i];
			t.localPosition = new Vector3(column * cellWidth, -row * cellHeight, t.localPosition.z);
		}
	}
}
