/*
 * Tests whether a layer's bit is set in the mask, e.g. layer 3 checks bit value 8.
 */
using UnityEngine;

public static class LayerMaskExtension
{
	public static bool ContainsLayer(this LayerMask mask, int layer)
	{
		return ((mask.value & (1 << layer)) != 0);
	}
}
