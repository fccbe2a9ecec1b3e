// Stands in for NGUI (not in the tree): UIWidgetContainer, the base of components that hold and arrange
// widgets (tables, grids, popup lists), with the child sorting the layouts share.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
	/// <summary>
	/// The direct children to lay out, in sibling order (inactive ones too unless hideInactive), then sorted by
	/// sorting: 0 none, 1 by name, 2 left to right, 3 top to bottom, 4 by the custom comparison.
	/// </summary>
	protected List<Transform> GetChildList(bool hideInactive, int sorting, Comparison<Transform> custom)
	{
		Transform t = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf)
				list.Add(child);
		}

		Comparison<Transform> compare = null;
		switch (sorting)
		{
			case 1: compare = (a, b) => string.CompareOrdinal(a.name, b.name); break;
			case 2: compare = (a, b) => a.localPosition.x.CompareTo(b.localPosition.x); break;
			case 3: compare = (a, b) => b.localPosition.y.CompareTo(a.localPosition.y); break;
			case 4: compare = custom; break;
		}
		if (compare != null)
			StableSort(list, compare);
		return list;
	}

	/// <summary>Insertion sort: equal items keep their sibling order.</summary>
	static void StableSort(List<Transform> list, Comparison<Transform> compare)
	{
		for (int i = 1; i < list.Count; i++)
		{
			Transform item = list[i];
			int j = i - 1;
			while (j >= 0 && compare(list[j], item) > 0)
			{
				list[j + 1] = list[j];
				j--;
			}
			list[j + 1] = item;
		}
	}
}
