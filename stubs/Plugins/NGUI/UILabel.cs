// Stands in for NGUI (not in the tree): UILabel, a widget showing a text (kept, not laid out or drawn).
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	/// <summary>The text as set; null is kept as an empty text.</summary>
	public string text
	{
		get { return mText; }
		set
		{
			string t = value ?? "";
			if (mText != t)
			{
				mText = t;
				MarkAsChanged();
			}
		}
	}
}
