// Stands in for NGUI (not in the tree): UIAnchor, which pins an object to a side of a camera's view; only the
// camera it uses is kept (nothing is positioned).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
