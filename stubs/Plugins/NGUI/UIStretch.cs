// Stands in for NGUI (not in the tree): UIStretch, which sizes an object to a camera's view; only its Style
// enum and the style setting are kept (nothing is stretched).
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public enum Style
	{
		None,
		Horizontal,
		Vertical,
		Both,
		BasedOnHeight,
	}

	public Style style = Style.None;
}
