// Stands in for NGUI (not in the tree): UIFont, a bitmap font that can hand over to a replacement font.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	[SerializeField] UIFont mReplacement;

	/// <summary>The font used in place of this one, or null; a font is never its own replacement.</summary>
	public UIFont replacement
	{
		get { return mReplacement; }
		set { mReplacement = value == this ? null : value; }
	}
}
