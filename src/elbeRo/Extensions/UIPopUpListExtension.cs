/*
 * Finds the selected entry's index by matching a child label's text, or else the list's value,
 * against items; a missing entry gives -1.
 */
using UnityEngine;


namespace elbeRo.Extensions
{
	public static class UIPopUpListExtension 
	{
		public static int GetSelectedIndex(this UIPopupList list)
		{
			UILabel label = list.GetComponentInChildren<UILabel>();
			if(label)
			{
				return list.items.IndexOf(label.text);
			}
			else
			{
				return list.items.IndexOf(list.value);
			}
		}
	}
}
