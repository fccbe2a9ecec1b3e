// Stands in for NGUI (not in the tree): UIInput, a text field drawn by a label; nothing is typed here, so the
// label shows the default text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] string mDefaultText = "";

	/// <summary>The text shown while the field is empty; setting it writes it into the label.</summary>
	public string defaultText
	{
		get { return mDefaultText; }
		set
		{
			mDefaultText = value ?? "";
			if (label != null)
				label.text = mDefaultText;
		}
	}
}
