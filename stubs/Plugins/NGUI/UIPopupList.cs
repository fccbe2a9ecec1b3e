// Stands in for NGUI (not in the tree): UIPopupList, a choice among texts: the items, the chosen value and the
// callbacks run when it changes. No list pops up, so the labels of an open list stay empty.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
	public List<string> items = new List<string>();

	/// <summary>Run when value changes.</summary>
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	/// <summary>The labels of the open list, one per item. Private: the game reads it by reflection.</summary>
	List<UILabel> mLabelList = new List<UILabel>();

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem != value)
			{
				mSelectedItem = value;
				EventDelegate.Execute(onChange);
			}
		}
	}
}
