// Stands in for NGUI (not in the tree): NGUIMath, NGUI's maths helpers.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// A pixel rect of a texture (origin top-left, as atlases store sprites) as texture coordinates (0..1, origin
	/// bottom-left). A texture without size gives the rect back unchanged.
	/// </summary>
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		if (width == 0 || height == 0)
			return rect;
		return new Rect(rect.x / width, 1f - (rect.y + rect.height) / height, rect.width / width, rect.height / height);
	}
}
